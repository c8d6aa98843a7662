namespace PelroVo.net.textapp2.www {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServicePartnerSoap", Namespace="http://www.textapp.net/")]
    public class ServicePartner : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CreateAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAccountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateExternalLoginPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateUserPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback RequestPaymentKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetContactsOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateContactOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateContactOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteContactOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ServicePartner() {
            this.Url = global::PelroVo.Properties.Settings.Default.PelroVo_net_textapp2_www_ServicePartner;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event CreateAccountCompletedEventHandler CreateAccountCompleted;
        
        /// <remarks/>
        public event UpdateAccountCompletedEventHandler UpdateAccountCompleted;
        
        /// <remarks/>
        public event GetUsersCompletedEventHandler GetUsersCompleted;
        
        /// <remarks/>
        public event CreateUserCompletedEventHandler CreateUserCompleted;
        
        /// <remarks/>
        public event UpdateUserCompletedEventHandler UpdateUserCompleted;
        
        /// <remarks/>
        public event DeleteUserCompletedEventHandler DeleteUserCompleted;
        
        /// <remarks/>
        public event UpdateExternalLoginPasswordCompletedEventHandler UpdateExternalLoginPasswordCompleted;
        
        /// <remarks/>
        public event UpdateUserPasswordCompletedEventHandler UpdateUserPasswordCompleted;
        
        /// <remarks/>
        public event RequestPaymentKeyCompletedEventHandler RequestPaymentKeyCompleted;
        
        /// <remarks/>
        public event GetContactsCompletedEventHandler GetContactsCompleted;
        
        /// <remarks/>
        public event CreateContactCompletedEventHandler CreateContactCompleted;
        
        /// <remarks/>
        public event UpdateContactCompletedEventHandler UpdateContactCompleted;
        
        /// <remarks/>
        public event DeleteContactCompletedEventHandler DeleteContactCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.textapp.net/CreateAccount", RequestNamespace="http://www.textapp.net/", ResponseNamespace="http://www.textapp.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateAccount(bool returnCSVString, string externalLogin, string password, string resellerCode, string organisation, string address1, string address2, string town, string county, string postcode, int countryID, string firstName, string lastName, string email, string userPassword, string mobileNumber, string landLineNumber, string Fax, string orderNumber, string vatNumber, bool notForProfitOrganisation, string notes) {
            object[] results = this.Invoke("CreateAccount", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        organisation,
                        address1,
                        address2,
                        town,
                        county,
                        postcode,
                        countryID,
                        firstName,
                        lastName,
                        email,
                        userPassword,
                        mobileNumber,
                        landLineNumber,
                        Fax,
                        orderNumber,
                        vatNumber,
                        notForProfitOrganisation,
                        notes});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateAccountAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string organisation, string address1, string address2, string town, string county, string postcode, int countryID, string firstName, string lastName, string email, string userPassword, string mobileNumber, string landLineNumber, string Fax, string orderNumber, string vatNumber, bool notForProfitOrganisation, string notes) {
            this.CreateAccountAsync(returnCSVString, externalLogin, password, resellerCode, organisation, address1, address2, town, county, postcode, countryID, firstName, lastName, email, userPassword, mobileNumber, landLineNumber, Fax, orderNumber, vatNumber, notForProfitOrganisation, notes, null);
        }
        
        /// <remarks/>
        public void CreateAccountAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string organisation, string address1, string address2, string town, string county, string postcode, int countryID, string firstName, string lastName, string email, string userPassword, string mobileNumber, string landLineNumber, string Fax, string orderNumber, string vatNumber, bool notForProfitOrganisation, string notes, object userState) {
            if ((this.CreateAccountOperationCompleted == null)) {
                this.CreateAccountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateAccountOperationCompleted);
            }
            this.InvokeAsync("CreateAccount", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        organisation,
                        address1,
                        address2,
                        town,
                        county,
                        postcode,
                        countryID,
                        firstName,
                        lastName,
                        email,
                        userPassword,
                        mobileNumber,
                        landLineNumber,
                        Fax,
                        orderNumber,
                        vatNumber,
                        notForProfitOrganisation,
                        notes}, this.CreateAccountOperationCompleted, userState);
        }
        
        private void OnCreateAccountOperationCompleted(object arg) {
            if ((this.CreateAccountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateAccountCompleted(this, new CreateAccountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.textapp.net/UpdateAccount", RequestNamespace="http://www.textapp.net/", ResponseNamespace="http://www.textapp.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateAccount(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLoginToUpdate, string organisation, string address1, string address2, string town, string county, string postcode, int countryID, string orderNumber, string vatNumber, string notes) {
            object[] results = this.Invoke("UpdateAccount", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        clientExternalLoginToUpdate,
                        organisation,
                        address1,
                        address2,
                        town,
                        county,
                        postcode,
                        countryID,
                        orderNumber,
                        vatNumber,
                        notes});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateAccountAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLoginToUpdate, string organisation, string address1, string address2, string town, string county, string postcode, int countryID, string orderNumber, string vatNumber, string notes) {
            this.UpdateAccountAsync(returnCSVString, externalLogin, password, resellerCode, clientExternalLoginToUpdate, organisation, address1, address2, town, county, postcode, countryID, orderNumber, vatNumber, notes, null);
        }
        
        /// <remarks/>
        public void UpdateAccountAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLoginToUpdate, string organisation, string address1, string address2, string town, string county, string postcode, int countryID, string orderNumber, string vatNumber, string notes, object userState) {
            if ((this.UpdateAccountOperationCompleted == null)) {
                this.UpdateAccountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateAccountOperationCompleted);
            }
            this.InvokeAsync("UpdateAccount", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        clientExternalLoginToUpdate,
                        organisation,
                        address1,
                        address2,
                        town,
                        county,
                        postcode,
                        countryID,
                        orderNumber,
                        vatNumber,
                        notes}, this.UpdateAccountOperationCompleted, userState);
        }
        
        private void OnUpdateAccountOperationCompleted(object arg) {
            if ((this.UpdateAccountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateAccountCompleted(this, new UpdateAccountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.textapp.net/GetUsers", RequestNamespace="http://www.textapp.net/", ResponseNamespace="http://www.textapp.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUsers(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin) {
            object[] results = this.Invoke("GetUsers", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        clientExternalLogin});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetUsersAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin) {
            this.GetUsersAsync(returnCSVString, externalLogin, password, resellerCode, clientExternalLogin, null);
        }
        
        /// <remarks/>
        public void GetUsersAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin, object userState) {
            if ((this.GetUsersOperationCompleted == null)) {
                this.GetUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUsersOperationCompleted);
            }
            this.InvokeAsync("GetUsers", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        clientExternalLogin}, this.GetUsersOperationCompleted, userState);
        }
        
        private void OnGetUsersOperationCompleted(object arg) {
            if ((this.GetUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUsersCompleted(this, new GetUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.textapp.net/CreateUser", RequestNamespace="http://www.textapp.net/", ResponseNamespace="http://www.textapp.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateUser(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin, string firstName, string lastName, string email, string userPassword, bool emailHTML, string mobileNumber, int userTypeID) {
            object[] results = this.Invoke("CreateUser", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        clientExternalLogin,
                        firstName,
                        lastName,
                        email,
                        userPassword,
                        emailHTML,
                        mobileNumber,
                        userTypeID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateUserAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin, string firstName, string lastName, string email, string userPassword, bool emailHTML, string mobileNumber, int userTypeID) {
            this.CreateUserAsync(returnCSVString, externalLogin, password, resellerCode, clientExternalLogin, firstName, lastName, email, userPassword, emailHTML, mobileNumber, userTypeID, null);
        }
        
        /// <remarks/>
        public void CreateUserAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin, string firstName, string lastName, string email, string userPassword, bool emailHTML, string mobileNumber, int userTypeID, object userState) {
            if ((this.CreateUserOperationCompleted == null)) {
                this.CreateUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateUserOperationCompleted);
            }
            this.InvokeAsync("CreateUser", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        clientExternalLogin,
                        firstName,
                        lastName,
                        email,
                        userPassword,
                        emailHTML,
                        mobileNumber,
                        userTypeID}, this.CreateUserOperationCompleted, userState);
        }
        
        private void OnCreateUserOperationCompleted(object arg) {
            if ((this.CreateUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateUserCompleted(this, new CreateUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.textapp.net/UpdateUser", RequestNamespace="http://www.textapp.net/", ResponseNamespace="http://www.textapp.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateUser(bool returnCSVString, string externalLogin, string password, string resellerCode, long userID, string firstName, string lastName, string email, string newPassword, bool emailHTML, string mobileNumber, int userTypeID) {
            object[] results = this.Invoke("UpdateUser", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        userID,
                        firstName,
                        lastName,
                        email,
                        newPassword,
                        emailHTML,
                        mobileNumber,
                        userTypeID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateUserAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, long userID, string firstName, string lastName, string email, string newPassword, bool emailHTML, string mobileNumber, int userTypeID) {
            this.UpdateUserAsync(returnCSVString, externalLogin, password, resellerCode, userID, firstName, lastName, email, newPassword, emailHTML, mobileNumber, userTypeID, null);
        }
        
        /// <remarks/>
        public void UpdateUserAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, long userID, string firstName, string lastName, string email, string newPassword, bool emailHTML, string mobileNumber, int userTypeID, object userState) {
            if ((this.UpdateUserOperationCompleted == null)) {
                this.UpdateUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUserOperationCompleted);
            }
            this.InvokeAsync("UpdateUser", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        userID,
                        firstName,
                        lastName,
                        email,
                        newPassword,
                        emailHTML,
                        mobileNumber,
                        userTypeID}, this.UpdateUserOperationCompleted, userState);
        }
        
        private void OnUpdateUserOperationCompleted(object arg) {
            if ((this.UpdateUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateUserCompleted(this, new UpdateUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.textapp.net/DeleteUser", RequestNamespace="http://www.textapp.net/", ResponseNamespace="http://www.textapp.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteUser(bool returnCSVString, string externalLogin, string password, string resellerCode, long userID) {
            object[] results = this.Invoke("DeleteUser", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        userID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteUserAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, long userID) {
            this.DeleteUserAsync(returnCSVString, externalLogin, password, resellerCode, userID, null);
        }
        
        /// <remarks/>
        public void DeleteUserAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, long userID, object userState) {
            if ((this.DeleteUserOperationCompleted == null)) {
                this.DeleteUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteUserOperationCompleted);
            }
            this.InvokeAsync("DeleteUser", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        userID}, this.DeleteUserOperationCompleted, userState);
        }
        
        private void OnDeleteUserOperationCompleted(object arg) {
            if ((this.DeleteUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteUserCompleted(this, new DeleteUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.textapp.net/UpdateExternalLoginPassword", RequestNamespace="http://www.textapp.net/", ResponseNamespace="http://www.textapp.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateExternalLoginPassword(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin, string newPassword) {
            object[] results = this.Invoke("UpdateExternalLoginPassword", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        clientExternalLogin,
                        newPassword});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateExternalLoginPasswordAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin, string newPassword) {
            this.UpdateExternalLoginPasswordAsync(returnCSVString, externalLogin, password, resellerCode, clientExternalLogin, newPassword, null);
        }
        
        /// <remarks/>
        public void UpdateExternalLoginPasswordAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin, string newPassword, object userState) {
            if ((this.UpdateExternalLoginPasswordOperationCompleted == null)) {
                this.UpdateExternalLoginPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateExternalLoginPasswordOperationCompleted);
            }
            this.InvokeAsync("UpdateExternalLoginPassword", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        clientExternalLogin,
                        newPassword}, this.UpdateExternalLoginPasswordOperationCompleted, userState);
        }
        
        private void OnUpdateExternalLoginPasswordOperationCompleted(object arg) {
            if ((this.UpdateExternalLoginPasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateExternalLoginPasswordCompleted(this, new UpdateExternalLoginPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.textapp.net/UpdateUserPassword", RequestNamespace="http://www.textapp.net/", ResponseNamespace="http://www.textapp.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateUserPassword(bool returnCSVString, string externalLogin, string password, string resellerCode, long userID, string newPassword) {
            object[] results = this.Invoke("UpdateUserPassword", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        userID,
                        newPassword});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateUserPasswordAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, long userID, string newPassword) {
            this.UpdateUserPasswordAsync(returnCSVString, externalLogin, password, resellerCode, userID, newPassword, null);
        }
        
        /// <remarks/>
        public void UpdateUserPasswordAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, long userID, string newPassword, object userState) {
            if ((this.UpdateUserPasswordOperationCompleted == null)) {
                this.UpdateUserPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateUserPasswordOperationCompleted);
            }
            this.InvokeAsync("UpdateUserPassword", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        userID,
                        newPassword}, this.UpdateUserPasswordOperationCompleted, userState);
        }
        
        private void OnUpdateUserPasswordOperationCompleted(object arg) {
            if ((this.UpdateUserPasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateUserPasswordCompleted(this, new UpdateUserPasswordCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.textapp.net/RequestPaymentKey", RequestNamespace="http://www.textapp.net/", ResponseNamespace="http://www.textapp.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RequestPaymentKey(bool returnCSVString, string externalLogin, string password, string resellerCode) {
            object[] results = this.Invoke("RequestPaymentKey", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void RequestPaymentKeyAsync(bool returnCSVString, string externalLogin, string password, string resellerCode) {
            this.RequestPaymentKeyAsync(returnCSVString, externalLogin, password, resellerCode, null);
        }
        
        /// <remarks/>
        public void RequestPaymentKeyAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, object userState) {
            if ((this.RequestPaymentKeyOperationCompleted == null)) {
                this.RequestPaymentKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRequestPaymentKeyOperationCompleted);
            }
            this.InvokeAsync("RequestPaymentKey", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode}, this.RequestPaymentKeyOperationCompleted, userState);
        }
        
        private void OnRequestPaymentKeyOperationCompleted(object arg) {
            if ((this.RequestPaymentKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RequestPaymentKeyCompleted(this, new RequestPaymentKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.textapp.net/GetContacts", RequestNamespace="http://www.textapp.net/", ResponseNamespace="http://www.textapp.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetContacts(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin) {
            object[] results = this.Invoke("GetContacts", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        clientExternalLogin});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void GetContactsAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin) {
            this.GetContactsAsync(returnCSVString, externalLogin, password, resellerCode, clientExternalLogin, null);
        }
        
        /// <remarks/>
        public void GetContactsAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin, object userState) {
            if ((this.GetContactsOperationCompleted == null)) {
                this.GetContactsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetContactsOperationCompleted);
            }
            this.InvokeAsync("GetContacts", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        clientExternalLogin}, this.GetContactsOperationCompleted, userState);
        }
        
        private void OnGetContactsOperationCompleted(object arg) {
            if ((this.GetContactsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetContactsCompleted(this, new GetContactsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.textapp.net/CreateContact", RequestNamespace="http://www.textapp.net/", ResponseNamespace="http://www.textapp.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CreateContact(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin, string firstName, string lastName, string email, bool emailHTML, string mobileNumber, string landLineNumber, bool receiveNews, bool receiveBillingEmail, bool receiveAlertEmail, bool receiveAlertSMS) {
            object[] results = this.Invoke("CreateContact", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        clientExternalLogin,
                        firstName,
                        lastName,
                        email,
                        emailHTML,
                        mobileNumber,
                        landLineNumber,
                        receiveNews,
                        receiveBillingEmail,
                        receiveAlertEmail,
                        receiveAlertSMS});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void CreateContactAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin, string firstName, string lastName, string email, bool emailHTML, string mobileNumber, string landLineNumber, bool receiveNews, bool receiveBillingEmail, bool receiveAlertEmail, bool receiveAlertSMS) {
            this.CreateContactAsync(returnCSVString, externalLogin, password, resellerCode, clientExternalLogin, firstName, lastName, email, emailHTML, mobileNumber, landLineNumber, receiveNews, receiveBillingEmail, receiveAlertEmail, receiveAlertSMS, null);
        }
        
        /// <remarks/>
        public void CreateContactAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, string clientExternalLogin, string firstName, string lastName, string email, bool emailHTML, string mobileNumber, string landLineNumber, bool receiveNews, bool receiveBillingEmail, bool receiveAlertEmail, bool receiveAlertSMS, object userState) {
            if ((this.CreateContactOperationCompleted == null)) {
                this.CreateContactOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateContactOperationCompleted);
            }
            this.InvokeAsync("CreateContact", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        clientExternalLogin,
                        firstName,
                        lastName,
                        email,
                        emailHTML,
                        mobileNumber,
                        landLineNumber,
                        receiveNews,
                        receiveBillingEmail,
                        receiveAlertEmail,
                        receiveAlertSMS}, this.CreateContactOperationCompleted, userState);
        }
        
        private void OnCreateContactOperationCompleted(object arg) {
            if ((this.CreateContactCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateContactCompleted(this, new CreateContactCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.textapp.net/UpdateContact", RequestNamespace="http://www.textapp.net/", ResponseNamespace="http://www.textapp.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateContact(bool returnCSVString, string externalLogin, string password, string resellerCode, long contactID, string firstName, string lastName, string email, bool emailHTML, string mobileNumber, string landLineNumber, bool receiveNews, bool receiveBillingEmail, bool receiveAlertEmail, bool receiveAlertSMS) {
            object[] results = this.Invoke("UpdateContact", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        contactID,
                        firstName,
                        lastName,
                        email,
                        emailHTML,
                        mobileNumber,
                        landLineNumber,
                        receiveNews,
                        receiveBillingEmail,
                        receiveAlertEmail,
                        receiveAlertSMS});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void UpdateContactAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, long contactID, string firstName, string lastName, string email, bool emailHTML, string mobileNumber, string landLineNumber, bool receiveNews, bool receiveBillingEmail, bool receiveAlertEmail, bool receiveAlertSMS) {
            this.UpdateContactAsync(returnCSVString, externalLogin, password, resellerCode, contactID, firstName, lastName, email, emailHTML, mobileNumber, landLineNumber, receiveNews, receiveBillingEmail, receiveAlertEmail, receiveAlertSMS, null);
        }
        
        /// <remarks/>
        public void UpdateContactAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, long contactID, string firstName, string lastName, string email, bool emailHTML, string mobileNumber, string landLineNumber, bool receiveNews, bool receiveBillingEmail, bool receiveAlertEmail, bool receiveAlertSMS, object userState) {
            if ((this.UpdateContactOperationCompleted == null)) {
                this.UpdateContactOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateContactOperationCompleted);
            }
            this.InvokeAsync("UpdateContact", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        contactID,
                        firstName,
                        lastName,
                        email,
                        emailHTML,
                        mobileNumber,
                        landLineNumber,
                        receiveNews,
                        receiveBillingEmail,
                        receiveAlertEmail,
                        receiveAlertSMS}, this.UpdateContactOperationCompleted, userState);
        }
        
        private void OnUpdateContactOperationCompleted(object arg) {
            if ((this.UpdateContactCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateContactCompleted(this, new UpdateContactCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.textapp.net/DeleteContact", RequestNamespace="http://www.textapp.net/", ResponseNamespace="http://www.textapp.net/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string DeleteContact(bool returnCSVString, string externalLogin, string password, string resellerCode, long contactID) {
            object[] results = this.Invoke("DeleteContact", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        contactID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void DeleteContactAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, long contactID) {
            this.DeleteContactAsync(returnCSVString, externalLogin, password, resellerCode, contactID, null);
        }
        
        /// <remarks/>
        public void DeleteContactAsync(bool returnCSVString, string externalLogin, string password, string resellerCode, long contactID, object userState) {
            if ((this.DeleteContactOperationCompleted == null)) {
                this.DeleteContactOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteContactOperationCompleted);
            }
            this.InvokeAsync("DeleteContact", new object[] {
                        returnCSVString,
                        externalLogin,
                        password,
                        resellerCode,
                        contactID}, this.DeleteContactOperationCompleted, userState);
        }
        
        private void OnDeleteContactOperationCompleted(object arg) {
            if ((this.DeleteContactCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteContactCompleted(this, new DeleteContactCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
