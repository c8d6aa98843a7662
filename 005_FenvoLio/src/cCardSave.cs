using System;
using System.Text;
using ThePaymentGateway.Common;
using ThePaymentGateway.PaymentSystem;
using System.Collections.Generic;
using System.Globalization;

namespace FenvoLio
{
    /// <summary>
    /// Utility wrapper for CardSave transactions
    /// </summary>
    public class cCardSave
    {
        private string m_merchantID = "";
        private string m_merchantPassword = "";
        private string m_paymentProcessorDomain = "cardsaveonlinepayments.com";
        /// <summary>
        /// Appended after the domain in every gateway URL.
        /// </summary>
        private int m_paymentProcessorPort = 4430;
        private int m_defaultCountryCode = 826;     // GBR
        private int m_defaultCurrencyCode = 826;    // GBP
        /// <summary>
        /// Seconds; sent to the gateway with every transaction.
        /// </summary>
        private int m_duplicateDelay = 60;
        /// <summary>
        /// This single result object is reused and cleared on every transaction, so a reference a
        /// caller holds will change on the next call.
        /// </summary>
        private cTransactionResult m_lastTransactionResult = new cTransactionResult();

        /// <summary>
        /// Merchant ID to be used for all authentication requests
        /// </summary>
        public string MerchantID { get { return m_merchantID; } set { m_merchantID = value; } }

        /// <summary>
        /// Merchant Password to be used for all authentication requests
        /// </summary>
        public string MerchantPassword { get { return m_merchantPassword; } set { m_merchantPassword = value; } }

        /// <summary>
        /// Payment Processor domain (without the initial subdomain such as "gw1")
        /// </summary>
        public string PaymentProcessorDomain { get { return m_paymentProcessorDomain; } set { m_paymentProcessorDomain = value; } }

        /// <summary>
        /// Payment Processor port
        /// </summary>
        public int PaymentProcessorPort { get { return m_paymentProcessorPort; } set { m_paymentProcessorPort = value; } }

        /// <summary>
        /// Default Country Code to be used by all methods that don't correct the parameter list
        /// </summary>
        public int DefaultCountryCode { get { return m_defaultCountryCode; } set { m_defaultCountryCode = value; } }

        /// <summary>
        /// Default Currency Code to be used by all methods that don't correct the parameter list
        /// </summary>
        public int DefaultCurrencyCode { get { return m_defaultCurrencyCode; } set { m_defaultCurrencyCode = value; } }

        /// <summary>
        /// Delay, in seconds, between allowable transactions that have identical values
        /// </summary>
        public int DuplicateDelay { get { return m_duplicateDelay; } set { m_duplicateDelay = value; } }

        /// <summary>
        /// Details of result of last transaction
        /// </summary>
        public cTransactionResult LastTransactionResult { get { return m_lastTransactionResult; } }

        /// <summary>
        /// ISO Country details
        /// </summary>
        private ISOCountryList m_ISOCountryData;

        /// <summary>
        /// ISO Currency details
        /// </summary>
        private ISOCurrencyList m_ISOCurrencyData;

        /// <summary>
        /// Customer details for the next transaction
        /// </summary>
        private CustomerDetails m_CustomerDetails;

        /// <summary>
        /// Card details for the next transaction
        /// </summary>
        private CardDetails m_CardDetails;

        /// <summary>
        /// Flag to indicate whether to ask for AVS check or not
        /// </summary>
        private bool m_overrideAVSCheck;
        /// <summary>
        /// When false, no AVS override string is sent, and AVSCheck and the three AVS flags below
        /// have no effect.
        /// </summary>
        public bool OverrideAVSCheck { get { return m_overrideAVSCheck; } set { m_overrideAVSCheck = value; } }

        /// <summary>
        /// AVS check to use if Override flag is set
        /// </summary>
        private eAVSCheck m_AVSCheck;
        public eAVSCheck AVSCheck { get { return m_AVSCheck; } set { m_AVSCheck = value; } }

        /// <summary>
        /// Allow Address to Pass AVS
        /// </summary>
        private bool m_AVSAllowAddressPartial;
        public bool AVSAllowAddressPartial { get { return m_AVSAllowAddressPartial; } set { m_AVSAllowAddressPartial = value; } }

        /// <summary>
        /// Allow Postcode to Pass AVS
        /// </summary>
        private bool m_AVSAllowPostcodePartial;
        public bool AVSAllowPostcodePartial { get { return m_AVSAllowPostcodePartial; } set { m_AVSAllowPostcodePartial = value; } }

        /// <summary>
        /// Allow AVS to pass if check unsupported by bank
        /// </summary>
        private bool m_AVSPassIfUnknown;
        public bool AVSPassIfUnknown { get { return m_AVSPassIfUnknown; } set { m_AVSPassIfUnknown = value; } }

        /// <summary>
        /// Flag to indicate whether to ask for CV2 check or not
        /// </summary>
        private bool m_overrideCV2Check;
        /// <summary>
        /// When false, no CV2 override string is sent, and CV2MustPass and CV2PassIfUnknown have no
        /// effect.
        /// </summary>
        public bool OverrideCV2Check { get { return m_overrideCV2Check; } set { m_overrideCV2Check = value; } }

        /// <summary>
        /// Flag to indicate whether CV2 check must pass or not
        /// </summary>
        private bool m_CV2MustPass = true;
        /// <summary>
        /// Defaults to true, so enabling the CV2 override without changing this produces a first
        /// character of 'F'.
        /// </summary>
        public bool CV2MustPass { get { return m_CV2MustPass; } set { m_CV2MustPass = value; } }

        /// <summary>
        /// Flag to indicate whether CV2 check should pass when check unsupported by bank
        /// </summary>
        private bool m_CV2PassIfUnknown;
        public bool CV2PassIfUnknown { get { return m_CV2PassIfUnknown; } set { m_CV2PassIfUnknown = value; } }

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public cCardSave()
        {
            // Customer details are filled with blank address lines and the default country so that
            // a cross-reference transaction can run before SetupCustomer is ever called. Card
            // details are left null, so ProcessTransaction throws until SetupCardDetails has been
            // called.
            InitCountryCodes();
            InitCurrencyCodes();
            SetupCustomer("", "", "", "", "", "", "");
        }

        #endregion

        #region Getting supported ISO Country/Currency information, and culture information for currency codes

        /// <summary>
        /// Gets a list of ISO Country Codes and Names, e.g. for storing in a combobox
        /// </summary>
        /// <returns>List with strings in format ISOCode=CountryName</returns>
        public List<string> GetCountryList()
        {
            List<string> resultList = new List<string>();
            // Strings are formatted as code=name, for example "826=United Kingdom". The leading
            // zeros in the source are not kept, so Australia is listed as "36=Australia".
            for(int i = 0; i < m_ISOCountryData.Count; i++)
                resultList.Add(m_ISOCountryData[i].ISOCode.ToString() + "=" + m_ISOCountryData[i].CountryName);

            return resultList;
        }

        /// <summary>
        /// Gets a list of ISO Currency Codes and Names, e.g. for storing in a combobox
        /// </summary>
        /// <returns>List with strings in format ISOCode=CurrencyName (CurrencyCode)</returns>
        public List<string> GetCurrencyList()
        {
            List<string> resultList = new List<string>();
            // For example, "826=Pound Sterling (GBP)".
            for (int i = 0; i < m_ISOCurrencyData.Count; i++)
                resultList.Add(m_ISOCurrencyData[i].ISOCode.ToString() + "=" + m_ISOCurrencyData[i].Currency + " (" + m_ISOCurrencyData[i].CurrencyShort +")");

            return resultList;
        }

        /// <summary>
        /// Finds the country code corresponding to the input string
        /// </summary>
        /// <param name="LookupStr">Could be either the Country or a Short Name</param>
        /// <returns>The ISO Country Code, or -1 if lookup failed</returns>
        public int LookupCountryCode(string LookupStr)
        {
            for (int i = 0; i < m_ISOCountryData.Count; i++)
            {
                ISOCountry currentEntry = m_ISOCountryData[i];
                // The comparison is case-insensitive and checks both the full name and the
                // three-letter code; the first match in insertion order wins. "Congo" and "Korea"
                // each appear twice, so a name lookup returns 180 or 410, and the three-letter
                // code is needed to reach the other entry.
                if ((String.Compare(currentEntry.CountryName, LookupStr, true) == 0) || (String.Compare(currentEntry.CountryNameShort, LookupStr, true) == 0))
                    return currentEntry.ISOCode;
            }
            // -1 is the "not found" marker. The int overload of SetupCustomer replaces any
            // negative code with DefaultCountryCode.
            return -1;
        }

        /// <summary>
        /// Finds the currency code corresponding to the input string
        /// </summary>
        /// <param name="LookupStr">Could be either the Currency or a Short Name</param>
        /// <returns>The ISO Currency Code, or -1 if lookup failed</returns>
        public int LookupCurrencyCode(string LookupStr)
        {
            for (int i = 0; i < m_ISOCurrencyData.Count; i++)
            {
                ISOCurrency currentEntry = m_ISOCurrencyData[i];
                // Matches either the currency name or the three-letter code, ignoring case. Only
                // the five currencies in InitCurrencyCodes can be found.
                if ((String.Compare(currentEntry.Currency, LookupStr, true) == 0) || (String.Compare(currentEntry.CurrencyShort, LookupStr, true) == 0))
                    return currentEntry.ISOCode;
            }
            return -1;
        }

        /// <summary>
        /// Gets a culture based on the currency code
        /// </summary>
        /// <param name="ACurrencyCode">ISO Currency Code</param>
        /// <returns>The culture for the currency, or null if the currency is not supported</returns>
        public CultureInfo GetCultureInfo(int ACurrencyCode)
        {
            // Covers the same five codes as InitCurrencyCodes. Every call returns a new
            // CultureInfo, and any other code returns null, so callers must check before
            // formatting.
            switch (ACurrencyCode)
            {
                case 826:   return new CultureInfo("en-GB");     // Pound Sterling
                case 840:   return new CultureInfo("en-US");     // US Dollar
                case 978:   return new CultureInfo("fr-FR");     // Euro
                case 36:    return new CultureInfo("en-AU");     // Australian Dollar
                case 124:   return new CultureInfo("en-CA");     // Canadian Dollar
                default:    return null;
            }
        }

        #endregion

        #region Setup functions for Gateway access

        /// <summary>
        /// Setup details of customer performing next transaction
        /// </summary>
        /// <param name="Address1">First line of the address</param>
        /// <param name="Address2">Second line of the address</param>
        /// <param name="Address3">Third line of the address</param>
        /// <param name="Address4">Fourth line of the address</param>
        /// <param name="City">Name of the city in which customer resides, e.g. "London"</param>
        /// <param name="State">Name of the state of the customer</param>
        /// <param name="Postcode">Postcode of the address</param>
        public void SetupCustomer(string Address1, string Address2, string Address3, string Address4, string City, string State, string Postcode)
        {
            // DefaultCountryCode is read at call time, so changing it later does not alter
            // customer details that are already set up. Email, telephone and IP address are sent
            // as empty strings.
            SetupCustomer(Address1, Address2, Address3, Address4, City, State, Postcode, m_defaultCountryCode, "", "", "");
        }

        /// <summary>
        /// Setup details of customer performing next transaction
        /// </summary>
        /// <param name="Address1">First line of the address</param>
        /// <param name="Address2">Second line of the address</param>
        /// <param name="Address3">Third line of the address</param>
        /// <param name="Address4">Fourth line of the address</param>
        /// <param name="City">Name of the city in which customer resides, e.g. "London"</param>
        /// <param name="State">Name of the state of the customer</param>
        /// <param name="Postcode">Postcode of the address</param>
        /// <param name="Country">Country of the address</param>
        /// <param name="Email">Email address of the customer</param>
        /// <param name="Telephone">Telephone number of the customer</param>
        /// <param name="IPAddress">IP Address of the customer's machine</param>
        public void SetupCustomer(string Address1, string Address2, string Address3, string Address4, string City, string State, string Postcode,
                                  string Country, string Email, string Telephone, string IPAddress)
        {
            // A country string that is not in the list yields -1, which the next overload turns
            // into DefaultCountryCode rather than rejecting.
            int CountryCode = LookupCountryCode(Country);
            SetupCustomer(Address1, Address2, Address3, Address4, City, State, Postcode, CountryCode, Email, Telephone, IPAddress);
        }

        /// <summary>
        /// Setup details of customer performing next transaction
        /// </summary>
        /// <param name="Address1">First line of the address</param>
        /// <param name="Address2">Second line of the address</param>
        /// <param name="Address3">Third line of the address</param>
        /// <param name="Address4">Fourth line of the address</param>
        /// <param name="City">Name of the city in which customer resides, e.g. "London"</param>
        /// <param name="State">Name of the state of the customer</param>
        /// <param name="Postcode">Postcode of the address</param>
        /// <param name="CountryCode">ISO country code of the address</param>
        /// <param name="Email">Email address of the customer</param>
        /// <param name="Telephone">Telephone number of the customer</param>
        /// <param name="IPAddress">IP Address of the customer's machine</param>
        public void SetupCustomer(string Address1, string Address2, string Address3, string Address4, string City, string State, string Postcode,
                                  int CountryCode, string Email, string Telephone, string IPAddress)
        {
            // Any negative code, not only -1, falls back to the default. A code of 0 is passed
            // through as given.
            if (CountryCode < 0) CountryCode = m_defaultCountryCode;

            AddressDetails cust_addr = new AddressDetails(Address1,
                                                          Address2,
                                                          Address3,
                                                          Address4,
                                                          City,
                                                          State,
                                                          Postcode,
                                                          new NullableInt(CountryCode));
            // This replaces the customer details for every later transaction, including
            // cross-reference ones, until it is called again.
            m_CustomerDetails = new CustomerDetails(cust_addr,
                                                    Email,
                                                    Telephone,
                                                    IPAddress);
        }

        /// <summary>
        /// Setup details of card for next transaction
        /// </summary>
        /// <param name="NameOnCard">Cardholder's name</param>
        /// <param name="CardNumber">Number on the card (no dashes)</param>
        /// <param name="StartMonth">Card start month (use 0 if not required)</param>
        /// <param name="StartYear">Card Start year with either 2 or 4 digits (use 0 if not required)</param>
        /// <param name="ExpiryMonth">Card expiry month</param>
        /// <param name="ExpiryYear">Card expiry year with either 2 or 4 digits</param>
        /// <param name="IssueNum">Card issue number (use "" if not required)</param>
        /// <param name="CV2">CV2 number - if blank, CV2 check will not be performed</param>
        public void SetupCardDetails(string NameOnCard, string CardNumber, int StartMonth, int StartYear, int ExpiryMonth, int ExpiryYear, string IssueNum, string CV2)
        {
            // Fix years
            if (StartYear.ToString().Length > 2)
            {
                String stryear = StartYear.ToString();
                stryear = stryear.Substring(stryear.Length - 2, 2);
                StartYear = int.Parse(stryear);
            }
            if (ExpiryYear.ToString().Length > 2)
            {
                String stryear = ExpiryYear.ToString();
                stryear = stryear.Substring(stryear.Length - 2, 2);
                ExpiryYear = int.Parse(stryear);
            }

            // Setup card details
            NullableInt exp_month = new NullableInt(ExpiryMonth);
            NullableInt exp_year = new NullableInt(ExpiryYear);
            NullableInt start_month = new NullableInt(StartMonth);
            NullableInt start_year = new NullableInt(StartYear);
            // This replaces the card details for every later ProcessTransaction call; they are
            // kept after a transaction finishes.
            m_CardDetails = new CardDetails(NameOnCard,
                                            CardNumber,
                                            new CreditCardDate(exp_month, exp_year),
                                            (StartMonth >= 1 && StartYear >= 1) ? new CreditCardDate(start_month, start_year) : null,
                                            IssueNum,
                                            CV2);
        }
        #endregion

        #region Transaction processing

        /// <summary>
        /// Setup and perform transaction
        /// </summary>
        /// <param name="TransType">Type of transaction to perform</param>
        /// <param name="Amount">Amount of transaction (accurate to 2 decimal places)</param>
        /// <param name="OrderID">Order ID - must be unique for each new transaction</param>
        /// <returns>True if transaction was successful, false if not</returns>
        public bool ProcessTransaction(eTransactionType TransType, decimal Amount, string OrderID)
        {
            // The default currency and a null description are used here. OrderID is passed through
            // unchecked.
            return ProcessTransaction(TransType, Amount, m_defaultCurrencyCode, OrderID, null);
        }

        /// <summary>
        /// Setup and perform transaction
        /// </summary>
        /// <param name="TransType">Type of transaction to perform</param>
        /// <param name="Amount">Amount of transaction (accurate to 2 decimal places)</param>
        /// <param name="OrderID">Order ID - must be unique for each new transaction</param>
        /// <param name="OrderDesc">Order description - optional, can be used as memo field</param>
        /// <returns>True if transaction was successful, false if not</returns>
        public bool ProcessTransaction(eTransactionType TransType, decimal Amount, string OrderID, string OrderDesc)
        {
            return ProcessTransaction(TransType, Amount, m_defaultCurrencyCode, OrderID, OrderDesc);
        }

        /// <summary>
        /// Setup and perform transaction
        /// </summary>
        /// <param name="TransType">Type of transaction to perform</param>
        /// <param name="Amount">Amount of transaction (accurate to 2 decimal places)</param>
        /// <param name="CurrencyCode">ISO Currency Code for the transaction</param>
        /// <param name="OrderID">Order ID - must be unique for each new transaction</param>
        /// <param name="OrderDesc">Order description - optional, can be used as memo field</param>
        /// <returns>True if transaction was successful, false if not</returns>
        public bool ProcessTransaction(eTransactionType TransType, decimal Amount, int CurrencyCode, string OrderID, string OrderDesc)
        {
            // Need card details to be setup already for this
            if (m_CardDetails == null)
                throw new Exception("" + this.GetType().Name + ".ProcessTransaction(...) failed - call SetupCardDetails(...) first");

            // Amount needs to be in integer pennies, so convert appropriately
            int amount_pennies = (int)(Amount * 100);

            // Setup transaction details
            if (CurrencyCode < 0) CurrencyCode = m_defaultCurrencyCode;
            TransactionDetails trans_details = new TransactionDetails(TransType,
                                                                      new NullableInt(amount_pennies),
                                                                      new NullableInt(CurrencyCode),
                                                                      OrderID,
                                                                      OrderDesc,
                                                                      GetTransactionControl(),
                                                                      null);

            // Process transaction
            CardDetailsTransaction cardTransaction = new CardDetailsTransaction(GetGatewayEntryPointList(),
                                                                                new MerchantDetails(m_merchantID, m_merchantPassword),
                                                                                trans_details,
                                                                                m_CardDetails,
                                                                                m_CustomerDetails,
                                                                                "" // No special message
                                                                                );
            m_lastTransactionResult.Clear();
            GatewayOutput gateway_output;
            TransactionOutputMessage trans_output;
            // A false return means the gateway could not be reached, so gateway_output and
            // trans_output are not read on this path.
            if (!cardTransaction.ProcessTransaction(out gateway_output, out trans_output))
            {
                m_lastTransactionResult.Message = "Could not connect to Payment Gateway";
                return false;
            }
            BuildLastTransactionResult(gateway_output, trans_output);
            // The result is built before the status is tested, so LastTransactionResult also holds
            // the details of a declined or failed transaction.
            return (gateway_output.StatusCode == 0);
        }

        /// <summary>
        /// Setup and perform a transaction based on cross reference data from an earlier transaction
        /// </summary>
        /// <param name="CrossRef">Cross reference from earlier transaction</param>
        /// <param name="TransType">Type of transaction to perform</param>
        /// <param name="NewTransaction">If type is Refund, should this refund use a new card number or use the old one (if false)</param>
        /// <param name="Amount">Amount of transaction (accurate to 2 decimal places)</param>
        /// <returns>True if transaction was successful, false if not</returns>
        public bool ProcessCrossRefTransaction(string CrossRef, eTransactionType TransType, bool NewTransaction, decimal Amount)
        {
            // A null order ID and description are sent, with the default currency.
            return ProcessCrossRefTransaction(CrossRef, TransType, NewTransaction, Amount, m_defaultCurrencyCode, null, null);
        }

        /// <summary>
        /// Setup and perform a transaction based on cross reference data from an earlier transaction
        /// </summary>
        /// <param name="CrossRef">Cross reference from earlier transaction</param>
        /// <param name="TransType">Type of transaction to perform</param>
        /// <param name="NewTransaction">If type is Refund, should this refund use a new card number or use the old one (if false)</param>
        /// <param name="Amount">Amount of transaction (accurate to 2 decimal places)</param>
        /// <param name="NewOrderID">New Order ID - must be unique for each new transaction</param>
        /// <returns>True if transaction was successful, false if not</returns>
        public bool ProcessCrossRefTransaction(string CrossRef, eTransactionType TransType, bool NewTransaction, decimal Amount, string NewOrderID)
        {
            return ProcessCrossRefTransaction(CrossRef, TransType, NewTransaction, Amount, m_defaultCurrencyCode, NewOrderID, null);
        }

        /// <summary>
        /// Setup and perform a transaction based on cross reference data from an earlier transaction
        /// </summary>
        /// <param name="CrossRef">Cross reference from earlier transaction</param>
        /// <param name="TransType">Type of transaction to perform</param>
        /// <param name="NewTransaction">If type is Refund, should this refund use a new card number or use the old one (if false)</param>
        /// <param name="Amount">Amount of transaction (accurate to 2 decimal places)</param>
        /// <param name="NewOrderID">New Order ID - must be unique for each new transaction</param>
        /// <param name="NewOrderDesc">Order description - optional, can be used as memo field</param>
        /// <returns>True if transaction was successful, false if not</returns>
        public bool ProcessCrossRefTransaction(string CrossRef, eTransactionType TransType, bool NewTransaction, decimal Amount, string NewOrderID, string NewOrderDesc)
        {
            return ProcessCrossRefTransaction(CrossRef, TransType, NewTransaction, Amount, m_defaultCurrencyCode, NewOrderID, NewOrderDesc);
        }

        /// <summary>
        /// Setup and perform a transaction based on cross reference data from an earlier transaction
        /// </summary>
        /// <param name="CrossRef">Cross reference from earlier transaction</param>
        /// <param name="TransType">Type of transaction to perform</param>
        /// <param name="NewTransaction">If type is Refund, should this refund use a new card number or use the old one (if false)</param>
        /// <param name="Amount">Amount of transaction (accurate to 2 decimal places)</param>
        /// <param name="CurrencyCode">ISO Currency Code for the transaction</param>
        /// <param name="NewOrderID">New Order ID - must be unique for each new transaction</param>
        /// <param name="NewOrderDesc">Order description - optional, can be used as memo field</param>
        /// <returns>True if transaction was successful, false if not</returns>
        public bool ProcessCrossRefTransaction(string CrossRef, eTransactionType TransType, bool NewTransaction, decimal Amount, int CurrencyCode, string NewOrderID, string NewOrderDesc)
        {
            // Amount needs to be in integer pennies, so convert appropriately
            int amount_pennies = (int)(Amount * 100);

            // Setup transaction data
            if (CurrencyCode < 0) CurrencyCode = m_defaultCurrencyCode;
            // No card details are sent with a cross-reference transaction; the gateway works from
            // CrossRef. NewTransaction is passed through as given, whatever the transaction type.
            MessageDetails msg_details = new MessageDetails(new NullableTRANSACTION_TYPE(TransType), CrossRef, new NullableBool(NewTransaction));
            TransactionDetails trans_details = new TransactionDetails(msg_details,
                                                                      new NullableInt(amount_pennies),
                                                                      new NullableInt(CurrencyCode),
                                                                      NewOrderID,
                                                                      NewOrderDesc,
                                                                      GetTransactionControl(),
                                                                      null);

            // Process transaction
            CrossReferenceTransaction crossRefTransaction = new CrossReferenceTransaction(GetGatewayEntryPointList(),
                                                                                          new MerchantDetails(m_merchantID, m_merchantPassword),
                                                                                          trans_details,
                                                                                          null,
                                                                                          m_CustomerDetails,
                                                                                          "" // No special message
                                                                                          );
            // Any earlier result is wiped before the attempt. After a connection failure, only
            // Message is set and every other field keeps its cleared value.
            m_lastTransactionResult.Clear();
            GatewayOutput gateway_output;
            TransactionOutputMessage trans_output;
            if (!crossRefTransaction.ProcessTransaction(out gateway_output, out trans_output))
            {
                m_lastTransactionResult.Message = "Could not connect to Payment Gateway";
                return false;
            }
            BuildLastTransactionResult(gateway_output, trans_output);
            // Only a gateway status code of 0 counts as success. Any other code returns false, and
            // the details are left in LastTransactionResult.
            return (gateway_output.StatusCode == 0);
        }

        #endregion

        #region Private Functions

        private void InitCountryCodes()
        {
            m_ISOCountryData = new ISOCountryList();
            m_ISOCountryData = new ISOCountryList();
            // Each entry gives the numeric code, the name, the three-letter code and a final
            // number. Lookups and GetCountryList follow this insertion order, so moving entries
            // changes which duplicate name wins and the order of the combobox list.
            m_ISOCountryData.Add(826, "United Kingdom", "GBR",3);
            m_ISOCountryData.Add(840, "United States", "USA",2);
            m_ISOCountryData.Add(036, "Australia", "AUS",1);
            m_ISOCountryData.Add(124, "Canada", "CAN",1);
            m_ISOCountryData.Add(250, "France", "FRA",1);
            m_ISOCountryData.Add(276, "Germany", "DEU",1);
            m_ISOCountryData.Add(004, "Afghanistan", "AFG",0);
            m_ISOCountryData.Add(248, "Åland Islands", "ALA",0);
            m_ISOCountryData.Add(008, "Albania", "ALB",0);
            m_ISOCountryData.Add(012, "Algeria", "DZA",0);
            m_ISOCountryData.Add(016, "American Samoa", "ASM",0);
            m_ISOCountryData.Add(020, "Andorra", "AND",0);
            m_ISOCountryData.Add(024, "Angola", "AGO",0);
            m_ISOCountryData.Add(660, "Anguilla", "AIA",0);
            m_ISOCountryData.Add(010, "Antarctica", "ATA",0);
            m_ISOCountryData.Add(028, "Antigua and Barbuda", "ATG",0);
            m_ISOCountryData.Add(032, "Argentina", "ARG",0);
            m_ISOCountryData.Add(051, "Armenia", "ARM",0);
            m_ISOCountryData.Add(533, "Aruba", "ABW",0);
            m_ISOCountryData.Add(040, "Austria", "AUT",0);
            m_ISOCountryData.Add(031, "Azerbaijan", "AZE",0);
            m_ISOCountryData.Add(044, "Bahamas", "BHS",0);
            m_ISOCountryData.Add(048, "Bahrain", "BHR",0);
            m_ISOCountryData.Add(050, "Bangladesh", "BGD",0);
            m_ISOCountryData.Add(052, "Barbados", "BRB",0);
            m_ISOCountryData.Add(112, "Belarus", "BLR",0);
            m_ISOCountryData.Add(056, "Belgium", "BEL",0);
            m_ISOCountryData.Add(084, "Belize", "BLZ",0);
            m_ISOCountryData.Add(204, "Benin", "BEN",0);
            m_ISOCountryData.Add(060, "Bermuda", "BMU",0);
            m_ISOCountryData.Add(064, "Bhutan", "BTN",0);
            m_ISOCountryData.Add(068, "Bolivia", "BOL",0);
            m_ISOCountryData.Add(070, "Bosnia and Herzegovina", "BIH",0);
            m_ISOCountryData.Add(072, "Botswana", "BWA",0);
            m_ISOCountryData.Add(074, "Bouvet Island", "BVT",0);
            m_ISOCountryData.Add(076, "Brazil Federative", "BRA",0);
            m_ISOCountryData.Add(086, "British Indian Ocean Territory", "IOT",0);
            m_ISOCountryData.Add(096, "Brunei", "BRN",0);
            m_ISOCountryData.Add(100, "Bulgaria", "BGR",0);
            m_ISOCountryData.Add(854, "Burkina Faso", "BFA",0);
            m_ISOCountryData.Add(108, "Burundi", "BDI",0);
            m_ISOCountryData.Add(116, "Cambodia", "KHM",0);
            m_ISOCountryData.Add(120, "Cameroon", "CMR",0);
            m_ISOCountryData.Add(132, "Cape Verde", "CPV",0);
            m_ISOCountryData.Add(136, "Cayman Islands", "CYM",0);
            m_ISOCountryData.Add(140, "Central African Republic", "CAF",0);
            m_ISOCountryData.Add(148, "Chad", "TCD",0);
            m_ISOCountryData.Add(152, "Chile", "CHL",0);
            m_ISOCountryData.Add(156, "China", "CHN",0);
            m_ISOCountryData.Add(162, "Christmas Island", "CXR",0);
            m_ISOCountryData.Add(166, "Cocos (Keeling) Islands", "CCK",0);
            m_ISOCountryData.Add(170, "Colombia", "COL",0);
            m_ISOCountryData.Add(174, "Comoros", "COM",0);
            m_ISOCountryData.Add(180, "Congo", "COD",0);
            m_ISOCountryData.Add(178, "Congo", "COG",0);
            m_ISOCountryData.Add(184, "Cook Islands", "COK",0);
            m_ISOCountryData.Add(188, "Costa Rica", "CRI",0);
            m_ISOCountryData.Add(384, "Côte d'Ivoire", "CIV",0);
            m_ISOCountryData.Add(191, "Croatia", "HRV",0);
            m_ISOCountryData.Add(192, "Cuba", "CUB",0);
            m_ISOCountryData.Add(196, "Cyprus", "CYP",0);
            m_ISOCountryData.Add(203, "Czech Republic", "CZE",0);
            m_ISOCountryData.Add(208, "Denmark", "DNK",0);
            m_ISOCountryData.Add(262, "Djibouti", "DJI",0);
            m_ISOCountryData.Add(212, "Dominica", "DMA",0);
            m_ISOCountryData.Add(214, "Dominican Republic", "DOM",0);
            m_ISOCountryData.Add(626, "East Timor", "TMP",0);
            m_ISOCountryData.Add(218, "Ecuador", "ECU",0);
            m_ISOCountryData.Add(818, "Egypt", "EGY",0);
            m_ISOCountryData.Add(222, "El Salvador", "SLV",0);
            m_ISOCountryData.Add(226, "Equatorial Guinea", "GNQ",0);
            m_ISOCountryData.Add(232, "Eritrea", "ERI",0);
            m_ISOCountryData.Add(233, "Estonia", "EST",0);
            m_ISOCountryData.Add(231, "Ethiopia", "ETH",0);
            m_ISOCountryData.Add(238, "Falkland Islands (Malvinas)", "FLK",0);
            m_ISOCountryData.Add(234, "Faroe Islands", "FRO",0);
            m_ISOCountryData.Add(242, "Fiji", "FJI",0);
            m_ISOCountryData.Add(246, "Finland", "FIN",0);
            m_ISOCountryData.Add(254, "French Guiana", "GUF",0);
            m_ISOCountryData.Add(258, "French Polynesia", "PYF",0);
            m_ISOCountryData.Add(260, "French Southern Territories", "ATF",0);
            m_ISOCountryData.Add(266, "Gabon", "GAB",0);
            m_ISOCountryData.Add(270, "Gambia", "GMB",0);
            m_ISOCountryData.Add(268, "Georgia", "GEO",0);
            m_ISOCountryData.Add(288, "Ghana", "GHA",0);
            m_ISOCountryData.Add(292, "Gibraltar", "GIB",0);
            m_ISOCountryData.Add(300, "Greece", "GRC",0);
            m_ISOCountryData.Add(304, "Greenland", "GRL",0);
            m_ISOCountryData.Add(308, "Grenada", "GRD",0);
            m_ISOCountryData.Add(312, "Guadaloupe", "GLP",0);
            m_ISOCountryData.Add(316, "Guam", "GUM",0);
            m_ISOCountryData.Add(320, "Guatemala", "GTM",0);
            m_ISOCountryData.Add(831, "Guernsey", "GGY",0);
            m_ISOCountryData.Add(324, "Guinea", "GIN",0);
            m_ISOCountryData.Add(624, "Guinea-Bissau", "GNB",0);
            m_ISOCountryData.Add(328, "Guyana", "GUY",0);
            m_ISOCountryData.Add(332, "Haiti", "HTI",0);
            m_ISOCountryData.Add(334, "Heard Island and McDonald Islands", "HMD",0);
            m_ISOCountryData.Add(340, "Honduras", "HND",0);
            m_ISOCountryData.Add(344, "Hong Kong", "HKG",0);
            m_ISOCountryData.Add(348, "Hungary", "HUN",0);
            m_ISOCountryData.Add(352, "Iceland", "ISL",0);
            m_ISOCountryData.Add(356, "India", "IND",0);
            m_ISOCountryData.Add(360, "Indonesia", "IDN",0);
            m_ISOCountryData.Add(364, "Iran", "IRN",0);
            m_ISOCountryData.Add(368, "Iraq", "IRQ",0);
            m_ISOCountryData.Add(372, "Ireland", "IRL",0);
            m_ISOCountryData.Add(833, "Isle of Man", "IMN",0);
            m_ISOCountryData.Add(376, "Israel", "ISR",0);
            m_ISOCountryData.Add(380, "Italy", "ITA",0);
            m_ISOCountryData.Add(388, "Jamaica", "JAM",0);
            m_ISOCountryData.Add(392, "Japan", "JPN",0);
            m_ISOCountryData.Add(832, "Jersey", "JEY",0);
            m_ISOCountryData.Add(400, "Jordan", "JOR",0);
            m_ISOCountryData.Add(398, "Kazakhstan", "KAZ",0);
            m_ISOCountryData.Add(404, "Kenya", "KEN",0);
            m_ISOCountryData.Add(296, "Kiribati", "KIR",0);
            m_ISOCountryData.Add(410, "Korea", "KOR",0);
            m_ISOCountryData.Add(408, "Korea", "PRK",0);
            m_ISOCountryData.Add(414, "Kuwait", "KWT",0);
            m_ISOCountryData.Add(417, "Kyrgyzstan", "KGZ",0);
            m_ISOCountryData.Add(418, "Lao", "LAO",0);
            m_ISOCountryData.Add(428, "Latvia", "LVA",0);
            m_ISOCountryData.Add(422, "Lebanon", "LBN",0);
            m_ISOCountryData.Add(426, "Lesotho", "LSO",0);
            m_ISOCountryData.Add(430, "Liberia", "LBR",0);
            m_ISOCountryData.Add(434, "Libyan Arab Jamahiriya", "LBY",0);
            m_ISOCountryData.Add(438, "Liechtenstein", "LIE",0);
            m_ISOCountryData.Add(440, "Lithuania", "LTU",0);
            m_ISOCountryData.Add(442, "Luxembourg", "LUX",0);
            m_ISOCountryData.Add(446, "Macau", "MAC",0);
            m_ISOCountryData.Add(807, "Macedonia", "MKD",0);
            m_ISOCountryData.Add(450, "Madagascar", "MDG",0);
            m_ISOCountryData.Add(454, "Malawi", "MWI",0);
            m_ISOCountryData.Add(458, "Malaysia", "MYS",0);
            m_ISOCountryData.Add(462, "Maldives", "MDV",0);
            m_ISOCountryData.Add(466, "Mali", "MLI",0);
            m_ISOCountryData.Add(470, "Malta", "MLT",0);
            m_ISOCountryData.Add(584, "Marshall Islands", "MHL",0);
            m_ISOCountryData.Add(474, "Martinique", "MTQ",0);
            m_ISOCountryData.Add(478, "Mauritania Islamic", "MRT",0);
            m_ISOCountryData.Add(480, "Mauritius", "MUS",0);
            m_ISOCountryData.Add(175, "Mayotte", "MYT",0);
            m_ISOCountryData.Add(484, "Mexico", "MEX",0);
            m_ISOCountryData.Add(583, "Micronesia", "FSM",0);
            m_ISOCountryData.Add(498, "Moldova", "MDA",0);
            m_ISOCountryData.Add(492, "Monaco", "MCO",0);
            m_ISOCountryData.Add(496, "Mongolia", "MNG",0);
            m_ISOCountryData.Add(499, "Montenegro", "MNE",0);
            m_ISOCountryData.Add(500, "Montserrat", "MSR",0);
            m_ISOCountryData.Add(504, "Morocco", "MAR",0);
            m_ISOCountryData.Add(508, "Mozambique", "MOZ",0);
            m_ISOCountryData.Add(104, "Myanmar", "MMR",0);
            m_ISOCountryData.Add(516, "Namibia", "NAM",0);
            m_ISOCountryData.Add(520, "Nauru", "NRU",0);
            m_ISOCountryData.Add(524, "Nepal", "NPL",0);
            m_ISOCountryData.Add(528, "Netherlands", "NLD",0);
            m_ISOCountryData.Add(530, "Netherlands Antilles", "ANT",0);
            m_ISOCountryData.Add(540, "New Caledonia", "NCL",0);
            m_ISOCountryData.Add(554, "New Zealand", "NZL",0);
            m_ISOCountryData.Add(558, "Nicaragua", "NIC",0);
            m_ISOCountryData.Add(562, "Niger", "NER",0);
            m_ISOCountryData.Add(566, "Nigeria", "NGA",0);
            m_ISOCountryData.Add(570, "Niue", "NIU",0);
            m_ISOCountryData.Add(574, "Norfolk Island", "NFK",0);
            m_ISOCountryData.Add(580, "Northern Mariana Islands", "MNP",0);
            m_ISOCountryData.Add(578, "Norway", "NOR",0);
            m_ISOCountryData.Add(512, "Oman", "OMN",0);
            m_ISOCountryData.Add(586, "Pakistan", "PAK",0);
            m_ISOCountryData.Add(585, "Palau", "PLW",0);
            m_ISOCountryData.Add(275, "Palestine", "PSE",0);
            m_ISOCountryData.Add(591, "Panama", "PAN",0);
            m_ISOCountryData.Add(598, "Papua New Guinea", "PNG",0);
            m_ISOCountryData.Add(600, "Paraguay", "PRY",0);
            m_ISOCountryData.Add(604, "Peru", "PER",0);
            m_ISOCountryData.Add(608, "Philippines", "PHL",0);
            m_ISOCountryData.Add(612, "Pitcairn", "PCN",0);
            m_ISOCountryData.Add(616, "Poland", "POL",0);
            m_ISOCountryData.Add(620, "Portugal", "PRT",0);
            m_ISOCountryData.Add(630, "Puerto Rico", "PRI",0);
            m_ISOCountryData.Add(634, "Qatar", "QAT",0);
            m_ISOCountryData.Add(638, "Réunion", "REU",0);
            m_ISOCountryData.Add(642, "Romania", "ROM",0);
            m_ISOCountryData.Add(643, "Russian Federation", "RUS",0);
            m_ISOCountryData.Add(646, "Rwanda", "RWA",0);
            m_ISOCountryData.Add(652, "Saint Barthélemy", "BLM",0);
            m_ISOCountryData.Add(654, "Saint Helena", "SHN",0);
            m_ISOCountryData.Add(659, "Saint Kitts and Nevis", "KNA",0);
            m_ISOCountryData.Add(662, "Saint Lucia", "LCA",0);
            m_ISOCountryData.Add(663, "Saint Martin (French part)", "MAF",0);
            m_ISOCountryData.Add(666, "Saint Pierre and Miquelon", "SPM",0);
            m_ISOCountryData.Add(670, "Saint Vincent and the Grenadines", "VCT",0);
            m_ISOCountryData.Add(882, "Samoa", "WSM",0);
            m_ISOCountryData.Add(674, "San Marino", "SMR",0);
            m_ISOCountryData.Add(678, "São Tomé and Príncipe Democratic", "STP",0);
            m_ISOCountryData.Add(682, "Saudi Arabia", "SAU",0);
            m_ISOCountryData.Add(686, "Senegal", "SEN",0);
            m_ISOCountryData.Add(688, "Serbia", "SRB",0);
            m_ISOCountryData.Add(690, "Seychelles", "SYC",0);
            m_ISOCountryData.Add(694, "Sierra Leone", "SLE",0);
            m_ISOCountryData.Add(702, "Singapore", "SGP",0);
            m_ISOCountryData.Add(703, "Slovakia", "SVK",0);
            m_ISOCountryData.Add(705, "Slovenia", "SVN",0);
            m_ISOCountryData.Add(090, "Solomon Islands", "SLB",0);
            m_ISOCountryData.Add(706, "Somalia", "SOM",0);
            m_ISOCountryData.Add(710, "South Africa", "ZAF",0);
            m_ISOCountryData.Add(239, "South Georgia and the South Sandwich Islands", "SGS",0);
            m_ISOCountryData.Add(724, "Spain", "ESP",0);
            m_ISOCountryData.Add(144, "Sri Lanka", "LKA",0);
            m_ISOCountryData.Add(736, "Sudan", "SDN",0);
            m_ISOCountryData.Add(740, "Suriname", "SUR",0);
            m_ISOCountryData.Add(744, "Svalbard and Jan Mayen", "SJM",0);
            m_ISOCountryData.Add(748, "Swaziland", "SWZ",0);
            m_ISOCountryData.Add(752, "Sweden", "SWE",0);
            m_ISOCountryData.Add(756, "Switzerland", "CHE",0);
            m_ISOCountryData.Add(760, "Syrian Arab Republic", "SYR",0);
            m_ISOCountryData.Add(158, "Taiwan,", "TWN",0);
            m_ISOCountryData.Add(762, "Tajikistan", "TJK",0);
            m_ISOCountryData.Add(834, "Tanzania", "TZA",0);
            m_ISOCountryData.Add(764, "Thailand", "THA",0);
            m_ISOCountryData.Add(768, "Togo", "TGO",0);
            m_ISOCountryData.Add(772, "Tokelau", "TKL",0);
            m_ISOCountryData.Add(776, "Tonga", "TON",0);
            m_ISOCountryData.Add(780, "Trinidad and Tobago", "TTO",0);
            m_ISOCountryData.Add(788, "Tunisia", "TUN",0);
            m_ISOCountryData.Add(792, "Turkey", "TUR",0);
            m_ISOCountryData.Add(795, "Turkmenistan", "TKM",0);
            m_ISOCountryData.Add(796, "Turks and Caicos Islands", "TCA",0);
            m_ISOCountryData.Add(798, "Tuvalu", "TUV",0);
            m_ISOCountryData.Add(800, "Uganda", "UGA",0);
            m_ISOCountryData.Add(804, "Ukraine", "UKR",0);
            m_ISOCountryData.Add(784, "United Arab Emirates", "ARE",0);
            m_ISOCountryData.Add(581, "United States Minor Outlying Islands", "UMI",0);
            m_ISOCountryData.Add(858, "Uruguay Eastern", "URY",0);
            m_ISOCountryData.Add(860, "Uzbekistan", "UZB",0);
            m_ISOCountryData.Add(548, "Vanuatu", "VUT",0);
            m_ISOCountryData.Add(336, "Vatican City State", "VAT",0);
            m_ISOCountryData.Add(862, "Venezuela", "VEN",0);
            m_ISOCountryData.Add(704, "Vietnam", "VNM",0);
            m_ISOCountryData.Add(092, "Virgin Islands, British", "VGB",0);
            m_ISOCountryData.Add(850, "Virgin Islands, U.S.", "VIR",0);
            m_ISOCountryData.Add(876, "Wallis and Futuna", "WLF",0);
            m_ISOCountryData.Add(732, "Western Sahara", "ESH",0);
            m_ISOCountryData.Add(887, "Yemen", "YEM",0);
            m_ISOCountryData.Add(894, "Zambia", "ZMB",0);
            m_ISOCountryData.Add(716, "Zimbabwe", "ZWE", 0);
        }

        private void InitCurrencyCodes()
        {
            m_ISOCurrencyData = new ISOCurrencyList();
            // These five entries are the only currencies that lookups and GetCurrencyList know
            // about; GetCultureInfo mirrors the same codes.
            m_ISOCurrencyData.Add(826, "Pound Sterling", "GBP", "United Kingdom",2,true);
            m_ISOCurrencyData.Add(840, "US Dollar", "USD", "United States",2,true);
            m_ISOCurrencyData.Add(978, "Euro", "EUR","Euro",2,true);
            m_ISOCurrencyData.Add(036, "Australian Dollar", "AUD","Australia",2,true);
            m_ISOCurrencyData.Add(124, "Canadian Dollar", "CAD","Canada",2,true);
        }

        /// <summary>
        /// Card type fields are set only when the gateway returns card type data. Otherwise they
        /// keep the values left by Clear.
        /// </summary>
        private void BuildLastTransactionResult(GatewayOutput gateway_output, TransactionOutputMessage trans_output)
        {
            // Result of transaction attempt
            m_lastTransactionResult.StatusCode = gateway_output.StatusCode;
            m_lastTransactionResult.Message = gateway_output.Message;
            m_lastTransactionResult.SetErrorDetails(gateway_output.ErrorMessages);

            // Generic transaction message results
            m_lastTransactionResult.AuthCode = trans_output.AuthCode;
            // A missing amount is reported as 0, so a missing value cannot be told apart from a
            // real zero.
            m_lastTransactionResult.AmountReceived = NullableIntToInt(trans_output.AmountReceived);
            m_lastTransactionResult.CrossRef = trans_output.CrossReference;
            if (trans_output.CardTypeData != null)
            {
                m_lastTransactionResult.CardType = trans_output.CardTypeData.CardType;
                m_lastTransactionResult.CardIssuer = trans_output.CardTypeData.Issuer;
                m_lastTransactionResult.CardIssueNumStatus = TranslateCardDataStatus(trans_output.CardTypeData.IssueNumberStatus);
                m_lastTransactionResult.CardStartDateStatus = TranslateCardDataStatus(trans_output.CardTypeData.StartDateStatus);
                // A missing Luhn flag is reported as false.
                m_lastTransactionResult.CardLuhnCheckRequired = NullableBoolToBool(trans_output.CardTypeData.LuhnCheckRequired);
            }
            // CV2 and postcode results are always set; a missing result becomes Unknown.
            m_lastTransactionResult.CV2CheckResult = TranslateCheckResult(trans_output.CV2CheckResult);
            m_lastTransactionResult.PostcodeCheckResult = TranslateCheckResult(trans_output.PostCodeCheckResult);
        }

        private TransactionControl GetTransactionControl()
        {
            // Both override strings stay null unless their override flag is set.
            string AVSOverrideString = null, CV2OverrideString = null;
            if (m_overrideAVSCheck)
            {
                // The AVS override is four characters: the failure rule, then address partial,
                // postcode partial and pass-if-unknown, each 'P' or 'F'. For example, FailOnEither
                // with address partial allowed, postcode partial not allowed and pass-if-unknown
                // set gives "EPFP". An AVSCheck value not listed in the switch leaves the first
                // character as 'x'.
                StringBuilder temp = new StringBuilder("xxxx");
                switch (m_AVSCheck)
                {
                    case eAVSCheck.FailOnEither: temp[0] = 'E'; break;
                    case eAVSCheck.FailOnBoth: temp[0] = 'B'; break;
                    case eAVSCheck.FailOnAddressNumeric: temp[0] = 'A'; break;
                    case eAVSCheck.FailOnPostcodeNumeric: temp[0] = 'P'; break;
                    case eAVSCheck.NeverFail: temp[0] = 'N'; break;
                }
                temp[1] = m_AVSAllowAddressPartial ? 'P' : 'F';
                temp[2] = m_AVSAllowPostcodePartial ? 'P' : 'F';
                temp[3] = m_AVSPassIfUnknown ? 'P' : 'F';
                AVSOverrideString = temp.ToString();
            }
            if (m_overrideCV2Check)
            {
                // The CV2 override is two characters. The first is 'F' when CV2MustPass is true
                // and 'P' when it is false. The second is 'P' when CV2PassIfUnknown is set. With
                // the defaults and the override on, the result is "FF".
                StringBuilder temp = new StringBuilder("xx");
                temp[0] = m_CV2MustPass ? 'F' : 'P';
                temp[1] = m_CV2PassIfUnknown ? 'P' : 'F';
                CV2OverrideString = temp.ToString();
            }

            return new TransactionControl(new NullableBool(true),
                                          new NullableBool(true),
                                          new NullableBool(true),
                                          new NullableBool(true),
                                          new NullableInt(m_duplicateDelay),
                                          AVSOverrideString,
                                          CV2OverrideString,
                                          null,
                                          null,
                                          null,
                                          null);
        }

        /// <summary>
        /// A new list is built on every call, so changes to PaymentProcessorDomain or
        /// PaymentProcessorPort take effect on the next transaction.
        /// </summary>
        private RequestGatewayEntryPointList GetGatewayEntryPointList()
        {
            RequestGatewayEntryPointList GatewayEntryPointList = new RequestGatewayEntryPointList();
            GatewayEntryPointList.Add(new RequestGatewayEntryPoint("https://gw1." + m_paymentProcessorDomain + ":" + m_paymentProcessorPort.ToString(), 100, 2));
            GatewayEntryPointList.Add(new RequestGatewayEntryPoint("https://gw2." + m_paymentProcessorDomain + ":" + m_paymentProcessorPort.ToString(), 200, 2));
            GatewayEntryPointList.Add(new RequestGatewayEntryPoint("https://gw3." + m_paymentProcessorDomain + ":" + m_paymentProcessorPort.ToString(), 300, 2));
            return GatewayEntryPointList;
        }

        /// <summary>
        /// Treats both a null wrapper and an empty wrapper as 0.
        /// </summary>
        private int NullableIntToInt(NullableInt value)
        {
            if ((value == null) || !value.HasValue)
                return 0;
            else
                return value.Value;
        }

        private bool NullableBoolToBool(NullableBool value)
        {
            if ((value == null) || !value.HasValue)
                return false;
            else
                return value.Value;
        }

        /// <summary>
        /// A null or empty status maps to Unknown, so callers never receive null.
        /// </summary>
        private eCardDataStatus TranslateCardDataStatus(NullableCARD_DATA_STATUS value)
        {
            if ((value == null) || !value.HasValue)
                return eCardDataStatus.Unknown;
            else
                return value.Value;
        }

        /// <summary>
        /// A null or empty check result maps to Unknown.
        /// </summary>
        private eCheckResult TranslateCheckResult(NullableCHECK_RESULT value)
        {
            if ((value == null) || !value.HasValue)
                return eCheckResult.Unknown;
            else
                return value.Value;
        }

        #endregion
    }
}
