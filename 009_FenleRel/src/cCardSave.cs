/*
 * Wraps a payment gateway client library so that a caller can run card payments, cross-reference
 * transactions and connection tests through one stateful object. Merchant credentials, default
 * country and currency, duplicate delay and optional AVS/CV2 overrides are held in fields and set
 * through properties. Customer and card details are built first with SetupCustomer and
 * SetupCardDetails, and each transaction request is then assembled from them. Every request
 * carries a freshly built transaction control and gateway entry point list. The reply is copied
 * into a single reusable result object. Fixed country and currency tables support name lookups and
 * simple listings for user interfaces.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ThePaymentGateway.PaymentSystem;
using ThePaymentGateway.Common;
using System.Globalization;
using System.Net;

namespace FenleRel
{
    public class cCardSave : IGateway
    {
        // Fields
        private string m_merchantID = "";
        private string m_merchantPassword = "";
        /// <summary>
        /// Used by SetupCustomer whenever no country is given or the country is unknown or
        /// negative; 826 is the United Kingdom entry in the country table built below.
        /// </summary>
        private int m_defaultCountryCode = 826;
        private int m_defaultCurrencyCode = 826; // GBP
        /// <summary>
        /// Copied into the transaction control of every card and cross-reference request by
        /// GetTransactionControl.
        /// </summary>
        private int m_duplicateDelay = 60; // secs
        
		/// <summary>
		/// One instance is cleared and refilled by each ProcessTransaction or
		/// ProcessCrossRefTransaction call, so it only ever describes the most recent attempt;
		/// TestConnection never touches it.
		/// </summary>
		private cCSTransactionResult m_lastTransactionResult = new cCSTransactionResult();

		// AVS/CV2 overrides
        private bool m_overrideAVSCheck = false;
		/// <summary>
		/// The four AVS settings below are read only when m_overrideAVSCheck is true, and are then
		/// packed into a four-character string by GetTransactionControl.
		/// </summary>
		private eCSAVSCheck m_AVSCheck = eCSAVSCheck.FailOnEither;
		private bool m_AVSAllowAddressPartial = false;
		private bool m_AVSAllowPostcodePartial = false;
		private bool m_AVSPassIfUnknown = false;

        private bool m_overrideCV2Check = false;
        /// <summary>
        /// The two CV2 settings are read only when m_overrideCV2Check is true, and are then packed
        /// into a two-character string by GetTransactionControl.
        /// </summary>
        private bool m_CV2MustPass = true;
        private bool m_CV2PassIfUnknown = false;

		/// <summary>
		/// Both tables are filled once by the constructor and never changed afterwards; lookups and
		/// listings scan them from the start on each call.
		/// </summary>
		private ISOCountryList m_ISOCountryData;
		private ISOCurrencyList m_ISOCurrencyData;
        /// <summary>
        /// The customer record is non-null from construction onward because the constructor sets up
        /// a blank one. The card record stays null until SetupCardDetails runs.
        /// </summary>
        private CustomerDetails m_CustomerDetails;
        private CardDetails m_CardDetails;

		// Properties
		public string MerchantID
        {
            get { return m_merchantID; }
            set { m_merchantID = value; }
        }

        public string MerchantPassword
        {
            get { return m_merchantPassword; }
            set { m_merchantPassword = value; }
        }

        public int DefaultCountryCode
        {
            get { return m_defaultCountryCode; }
            set { m_defaultCountryCode = value; }
        }

        public int DefaultCurrencyCode
        {
            get { return m_defaultCurrencyCode; }
            set { m_defaultCurrencyCode = value; }
        }

        public int DuplicateDelay
        {
            get { return m_duplicateDelay; }
            set { m_duplicateDelay = value; }
        }

        /// <summary>
        /// Read-only; the result is replaced field by field inside this class, never by assigning a
        /// new object.
        /// </summary>
        public cCSTransactionResult LastTransactionResult
        {
            get { return m_lastTransactionResult; }
        }

		/// <summary>
		/// When this is false, the AVSCheck, AVSAllowAddressPartial, AVSAllowPostcodePartial and
		/// AVSPassIfUnknown values have no effect on requests.
		/// </summary>
		public bool OverrideAVSCheck
		{
			get { return m_overrideAVSCheck; }
			set { m_overrideAVSCheck = value; }
		}

		public eCSAVSCheck AVSCheck
		{
			get { return m_AVSCheck; }
			set { m_AVSCheck = value; }
		}

		public bool AVSAllowAddressPartial
		{
			get { return m_AVSAllowAddressPartial; }
			set { m_AVSAllowAddressPartial = value; }
		}

		public bool AVSAllowPostcodePartial
		{
			get { return m_AVSAllowPostcodePartial; }
			set { m_AVSAllowPostcodePartial = value; }
		}

		public bool AVSPassIfUnknown
		{
			get { return m_AVSPassIfUnknown; }
			set { m_AVSPassIfUnknown = value; }
		}

		/// <summary>
		/// When this is false, CV2MustPass and CV2PassIfUnknown have no effect on requests.
		/// </summary>
		public bool OverrideCV2Check
		{
			get { return m_overrideCV2Check; }
			set { m_overrideCV2Check = value; }
		}

		public bool CV2MustPass
		{
			get { return m_CV2MustPass; }
			set { m_CV2MustPass = value; }
		}

		public bool CV2PassIfUnknown
		{
			get { return m_CV2PassIfUnknown; }
			set { m_CV2PassIfUnknown = value; }
		}

		// Constructors
		public cCardSave()
		{
			// Enable Tls12 in addition to the current protocols
			System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
			// The protocol flag above is ORed into the process-wide ServicePointManager setting.
			// Every other connection made by the application is therefore affected as well, not
			// just this instance.
			InitCountryCodes();
			InitCurrencyCodes();
			// Gives m_CustomerDetails a blank address with the default country, so transactions
			// can run even if the caller never sets up a customer. The default is read now, so a
			// later change to DefaultCountryCode does not reach this record.
			SetupCustomer("", "", "", "", "", "", "");
		}

        /// <summary>
        /// Builds strings of the form code=name for each country entry, for example for filling a
        /// selection list; a fresh list is returned on every call.
        /// </summary>
        public List<string> GetCountryList()
        {
            List<string> CCSet = new List<string>();
            for (int i = 0; i < m_ISOCountryData.Count; i++)
            {
                CCSet.Add(m_ISOCountryData[i].ISOCode.ToString() + "=" + m_ISOCountryData[i].CountryName);
            }
            return CCSet;
        }

        /// <summary>
        /// Same as GetCountryList but for currencies, with the short currency name appended in
        /// brackets after the full name.
        /// </summary>
        public List<string> GetCurrencyList()
        {
            List<string> CurrencySet = new List<string>();
            for (int i = 0; i < m_ISOCurrencyData.Count; i++)
            {
                CurrencySet.Add(m_ISOCurrencyData[i].ISOCode.ToString() + "=" + m_ISOCurrencyData[i].Currency + " (" + m_ISOCurrencyData[i].CurrencyShort + ")");
            }
            return CurrencySet;
        }

		/// <summary>
		/// Returns the numeric code of the first entry whose full or short name matches, or -1 when
		/// nothing matches, including when LookupStr is null.
		/// </summary>
		public int LookupCountryCode(string LookupStr)
		{
			for (int i = 0; i < m_ISOCountryData.Count; i++)
            {
				ISOCountry entry = m_ISOCountryData[i];
				// The comparison ignores case. Because the first match wins, the two entries named
				// "Congo" and the two named "Korea" resolve by full name to the earlier-added
				// code, 180 or 410.
				if (string.Compare(entry.CountryName, LookupStr, true) == 0 || string.Compare(entry.CountryNameShort, LookupStr, true) == 0)
				{
					return entry.ISOCode;
				}
            }
			// SetupCustomer treats this -1 as "use the default country", so an unmatched name
			// never reaches the gateway as -1.
			return -1;
		}

		/// <summary>
		/// Works like LookupCountryCode over the five-entry currency table. A -1 result passed into
		/// ProcessTransaction or ProcessCrossRefTransaction is replaced there by the default
		/// currency.
		/// </summary>
		public int LookupCurrencyCode(string LookupStr)
		{
			for (int i = 0; i < m_ISOCurrencyData.Count; i++)
			{
				ISOCurrency entry = m_ISOCurrencyData[i];
				if (string.Compare(entry.Currency, LookupStr, true) == 0 || string.Compare(entry.CurrencyShort, LookupStr, true) == 0)
				{
					return entry.ISOCode;
				}
			}
			return -1;
		}

        /// <summary>
        /// Covers exactly the five currency codes added in InitCurrencyCodes; 978 maps to fr-FR.
        /// Any other code returns null, so callers must check before formatting with the result.
        /// </summary>
        public CultureInfo GetCultureInfo(int ACurrencyCode)
        {
            switch (ACurrencyCode)
            {
                case 826:
                    return new System.Globalization.CultureInfo("en-GB");
                case 840:
                    return new System.Globalization.CultureInfo("en-US");
                case 978:
                    return new System.Globalization.CultureInfo("fr-FR");
                case 36:
                    return new System.Globalization.CultureInfo("en-AU");
                case 124:
                    return new System.Globalization.CultureInfo("en-CA");
            }
            return null;
        }

        /// <summary>
        /// Uses the default country and leaves email, telephone and IP address empty.
        /// </summary>
        public void SetupCustomer(string Address1, string Address2, string Address3, string Address4, string City, string State, string Postcode)
        {
            SetupCustomer(Address1, Address2, Address3, Address4, City, State, Postcode, m_defaultCountryCode, "", "", "");
        }

        public void SetupCustomer(string Address1, string Address2, string Address3, string Address4, string City, string State, string Postcode, string Country, string Email, string Telephone, string IPAddress)
        {
            // An unrecognised name such as "Atlantis" gives -1 here, which the integer overload
            // then turns into m_defaultCountryCode.
            int CountryCode = LookupCountryCode(Country);
            SetupCustomer(Address1, Address2, Address3, Address4, City, State, Postcode, CountryCode, Email, Telephone, IPAddress);
        }

        public void SetupCustomer(string Address1, string Address2, string Address3, string Address4, string City, string State, string Postcode, int CountryCode, string Email, string Telephone, string IPAddress)
        {
            // Catches both the -1 from a failed lookup and any negative code passed in directly;
            // zero and unlisted positive codes pass through unchanged.
            if (CountryCode < 0)
            {
                CountryCode = m_defaultCountryCode;
            }
            AddressDetails addressDetails = new AddressDetails(Address1, Address2, Address3, Address4, City, State, Postcode, new NullableInt(CountryCode));
            // Each call replaces the whole customer record, so fields not passed in this call are
            // not carried over from an earlier one.
            m_CustomerDetails = new CustomerDetails(addressDetails, Email, Telephone, IPAddress);
        }

        /// <summary>
        /// Must be called before ProcessTransaction; the card record it builds is reused by every
        /// later card transaction until this is called again.
        /// </summary>
        public void SetupCardDetails(string NameOnCard, string CardNumber, int StartMonth, int StartYear, int ExpiryMonth, int ExpiryYear, string IssueNum, string CV2)
        {
            // Years longer than two digits keep only their last two: 2027 becomes "2027" and then
            // 27. A one-digit year such as 7 is left as 7.
            if (StartYear.ToString().Length > 2)
            {
                string str = StartYear.ToString();
                StartYear = int.Parse(str.Substring(str.Length - 2, 2));
            }
            if (ExpiryYear.ToString().Length > 2)
            {
                string str = ExpiryYear.ToString();
                ExpiryYear = int.Parse(str.Substring(str.Length - 2, 2));
            }
            NullableInt ExpMon = new NullableInt(ExpiryMonth);
            NullableInt ExpYear = new NullableInt(ExpiryYear);
            NullableInt StartMon = new NullableInt(StartMonth);
            NullableInt StartYr = new NullableInt(StartYear);
            // The start date is sent only when both StartMonth and StartYear are at least 1 after
            // truncation. A StartYear of 2000 becomes 0 and so sends no start date. The expiry
            // date is always sent, with no range check on month or year.
            m_CardDetails = new CardDetails(NameOnCard, CardNumber, new CreditCardDate(ExpMon, ExpYear), (StartMonth < 1 || StartYear < 1) ? null : new CreditCardDate(StartMon, StartYr), IssueNum, CV2);
        }

        /// <summary>
        /// Asks the gateway for its entry points using the current merchant credentials. It reports
        /// success when the status code is 0 and never throws: any failure is returned as false
        /// with a text in ErrorMsg.
        /// </summary>
        public bool TestConnection(out string ErrorMsg)
        {
            ErrorMsg = "";
            try
            {
                GatewayOutput gtwyOutput;
                GetGatewayEntryPointsOutputMessage outMsg;
                GetGatewayEntryPoints gtwyEntryPoints = new GetGatewayEntryPoints(GetGatewayEntryPointList(), new MerchantDetails(m_merchantID, m_merchantPassword), "");
                gtwyEntryPoints.ProcessTransaction(out gtwyOutput, out outMsg);
                if (gtwyOutput.StatusCode == 0)
                {
                    return true;
                }
                // Builds "Error Code " followed by the status code, a colon and the gateway
                // message. Each extra gateway error message is then added on its own line.
                ErrorMsg = "Error Code " + gtwyOutput.StatusCode + ": " + gtwyOutput.Message;
                if (gtwyOutput.ErrorMessages != null)
                {
                    for (int i = 0; i < gtwyOutput.ErrorMessages.Count; i++)
                    {
                        ErrorMsg = ErrorMsg + Environment.NewLine + gtwyOutput.ErrorMessages[i];
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception, including connection failures, becomes a "TypeName: message" text
                // instead of propagating to the caller.
                ErrorMsg = ex.GetType().Name + ": " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The two short overloads use the default currency; this one also sends a null order
        /// description.
        /// </summary>
        public bool ProcessTransaction(eCSTransactionType TransType, decimal Amount, string OrderID)
        {
            return this.ProcessTransaction(TransType, Amount, m_defaultCurrencyCode, OrderID, null);
        }

        public bool ProcessTransaction(eCSTransactionType TransType, decimal Amount, string OrderID, string OrderDesc)
        {
            return this.ProcessTransaction(TransType, Amount, m_defaultCurrencyCode, OrderID, OrderDesc);
        }

        public bool ProcessTransaction(eCSTransactionType TransType, decimal Amount, int CurrencyCode, string OrderID, string OrderDesc)
        {
            // Precondition: card details must exist. Cross-reference transactions have no such
            // check because they send no card.
            if (m_CardDetails == null)
            {
                throw new Exception(GetType().Name + ".ProcessTransaction(...) failed - call SetupCardDetails(...) first");
            }
            // The amount is sent in hundredths, truncated toward zero: 12.345 gives 1234 and
            // 10.999 gives 1099. Amounts above 21,474,836.47 overflow int, and the decimal-to-int
            // conversion throws OverflowException before any request is made.
            int iAmt = (int)(Amount * 100);
            if (CurrencyCode < 0)
            {
                CurrencyCode = m_defaultCurrencyCode;
            }
            // Transaction control is rebuilt on each call, so the current AVS, CV2 and duplicate
            // delay settings are always the ones sent.
            TransactionDetails transactionDetails = new TransactionDetails(TransType, new NullableInt(iAmt), new NullableInt(CurrencyCode), OrderID, OrderDesc, GetTransactionControl(), null);
            CardDetailsTransaction transaction = new CardDetailsTransaction(GetGatewayEntryPointList(), new MerchantDetails(m_merchantID, m_merchantPassword), transactionDetails, m_CardDetails, m_CustomerDetails, "");
            // Clearing happens only after the earlier checks, so an exception at the card check or
            // the amount conversion leaves the previous result untouched.
            m_lastTransactionResult.Clear();
            GatewayOutput gtwyOutput;
            TransactionOutputMessage outMsg;
            // A false return from the library means there is no usable gateway reply, so the
            // result holds only this message on top of whatever Clear left.
            if (!transaction.ProcessTransaction(out gtwyOutput, out outMsg))
            {
                m_lastTransactionResult.Message = "Could not connect to Payment Gateway";
                return false;
            }
            BuildLastTransactionResult(gtwyOutput, outMsg);
            // Declined or rejected transactions still fill the result through
            // BuildLastTransactionResult but return false; only status code 0 counts as success.
            return gtwyOutput.StatusCode == 0;
        }

        /// <summary>
        /// The short overloads use the default currency and pass null for any order ID or
        /// description they do not take.
        /// </summary>
        public bool ProcessCrossRefTransaction(string CrossRef, eCSTransactionType TransType, bool NewTransaction, decimal Amount)
        {
            return this.ProcessCrossRefTransaction(CrossRef, TransType, NewTransaction, Amount, m_defaultCurrencyCode, null, null);
        }

        public bool ProcessCrossRefTransaction(string CrossRef, eCSTransactionType TransType, bool NewTransaction, decimal Amount, string NewOrderID)
        {
            return this.ProcessCrossRefTransaction(CrossRef, TransType, NewTransaction, Amount, m_defaultCurrencyCode, NewOrderID, null);
        }

        public bool ProcessCrossRefTransaction(string CrossRef, eCSTransactionType TransType, bool NewTransaction, decimal Amount, string NewOrderID, string NewOrderDesc)
        {
            return this.ProcessCrossRefTransaction(CrossRef, TransType, NewTransaction, Amount, m_defaultCurrencyCode, NewOrderID, NewOrderDesc);
        }

        /// <summary>
        /// Acts on an earlier transaction identified by CrossRef instead of card details, so it
        /// works even if SetupCardDetails was never called.
        /// </summary>
        public bool ProcessCrossRefTransaction(string CrossRef, eCSTransactionType TransType, bool NewTransaction, decimal Amount, int CurrencyCode, string NewOrderID, string NewOrderDesc)
        {
            // Same hundredths conversion and overflow behaviour as ProcessTransaction.
            int iAmt = (int)(Amount * 100);
            if (CurrencyCode < 0)
            {
                CurrencyCode = m_defaultCurrencyCode;
            }
            // The transaction type, cross reference and NewTransaction flag travel together in the
            // message details, in place of the type alone used for card transactions.
            MessageDetails messageDetails = new MessageDetails(new NullableTRANSACTION_TYPE(TransType), CrossRef, new NullableBool(NewTransaction));
            TransactionDetails transactionDetails = new TransactionDetails(messageDetails, new NullableInt(iAmt), new NullableInt(CurrencyCode), NewOrderID, NewOrderDesc, GetTransactionControl(), null);
            // No card record is sent (null), but the current customer details are, including the
            // blank ones set by the constructor if SetupCustomer was never called.
            CrossReferenceTransaction crossRefTransaction = new CrossReferenceTransaction(GetGatewayEntryPointList(), new MerchantDetails(m_merchantID, m_merchantPassword), transactionDetails, null, m_CustomerDetails, "");
            m_lastTransactionResult.Clear();
            GatewayOutput gtwyOutput;
            TransactionOutputMessage outMsg;
            if (!crossRefTransaction.ProcessTransaction(out gtwyOutput, out outMsg))
            {
                m_lastTransactionResult.Message = "Could not connect to Payment Gateway";
                return false;
            }
            BuildLastTransactionResult(gtwyOutput, outMsg);
            return gtwyOutput.StatusCode == 0;
        }

        // Private
        private void InitCountryCodes()
        {
			this.m_ISOCountryData = new ISOCountryList();
			this.m_ISOCountryData = new ISOCountryList();
			// The six main countries are added first and the rest follow roughly alphabetically.
			// GetCountryList reports entries in this order, and the lookups try them in this
			// order.
			this.m_ISOCountryData.Add(826, "United Kingdom", "GBR", 3);
			this.m_ISOCountryData.Add(840, "United States", "USA", 2);
			this.m_ISOCountryData.Add(36, "Australia", "AUS", 1);
			this.m_ISOCountryData.Add(124, "Canada", "CAN", 1);
			this.m_ISOCountryData.Add(250, "France", "FRA", 1);
			this.m_ISOCountryData.Add(276, "Germany", "DEU", 1);
			this.m_ISOCountryData.Add(4, "Afghanistan", "AFG", 0);
			this.m_ISOCountryData.Add(248, "Åland Islands", "ALA", 0);
			this.m_ISOCountryData.Add(8, "Albania", "ALB", 0);
			this.m_ISOCountryData.Add(12, "Algeria", "DZA", 0);
			this.m_ISOCountryData.Add(16, "American Samoa", "ASM", 0);
			this.m_ISOCountryData.Add(20, "Andorra", "AND", 0);
			this.m_ISOCountryData.Add(24, "Angola", "AGO", 0);
			this.m_ISOCountryData.Add(660, "Anguilla", "AIA", 0);
			this.m_ISOCountryData.Add(10, "Antarctica", "ATA", 0);
			this.m_ISOCountryData.Add(28, "Antigua and Barbuda", "ATG", 0);
			this.m_ISOCountryData.Add(32, "Argentina", "ARG", 0);
			this.m_ISOCountryData.Add(51, "Armenia", "ARM", 0);
			this.m_ISOCountryData.Add(533, "Aruba", "ABW", 0);
			this.m_ISOCountryData.Add(40, "Austria", "AUT", 0);
			this.m_ISOCountryData.Add(31, "Azerbaijan", "AZE", 0);
			this.m_ISOCountryData.Add(44, "Bahamas", "BHS", 0);
			this.m_ISOCountryData.Add(48, "Bahrain", "BHR", 0);
			this.m_ISOCountryData.Add(50, "Bangladesh", "BGD", 0);
			this.m_ISOCountryData.Add(52, "Barbados", "BRB", 0);
			this.m_ISOCountryData.Add(112, "Belarus", "BLR", 0);
			this.m_ISOCountryData.Add(56, "Belgium", "BEL", 0);
			this.m_ISOCountryData.Add(84, "Belize", "BLZ", 0);
			this.m_ISOCountryData.Add(204, "Benin", "BEN", 0);
			this.m_ISOCountryData.Add(60, "Bermuda", "BMU", 0);
			this.m_ISOCountryData.Add(64, "Bhutan", "BTN", 0);
			this.m_ISOCountryData.Add(68, "Bolivia", "BOL", 0);
			this.m_ISOCountryData.Add(70, "Bosnia and Herzegovina", "BIH", 0);
			this.m_ISOCountryData.Add(72, "Botswana", "BWA", 0);
			this.m_ISOCountryData.Add(74, "Bouvet Island", "BVT", 0);
			this.m_ISOCountryData.Add(76, "Brazil Federative", "BRA", 0);
			this.m_ISOCountryData.Add(86, "British Indian Ocean Territory", "IOT", 0);
			this.m_ISOCountryData.Add(96, "Brunei", "BRN", 0);
			this.m_ISOCountryData.Add(100, "Bulgaria", "BGR", 0);
			this.m_ISOCountryData.Add(854, "Burkina Faso", "BFA", 0);
			this.m_ISOCountryData.Add(108, "Burundi", "BDI", 0);
			this.m_ISOCountryData.Add(116, "Cambodia", "KHM", 0);
			this.m_ISOCountryData.Add(120, "Cameroon", "CMR", 0);
			this.m_ISOCountryData.Add(132, "Cape Verde", "CPV", 0);
			this.m_ISOCountryData.Add(136, "Cayman Islands", "CYM", 0);
			this.m_ISOCountryData.Add(140, "Central African Republic", "CAF", 0);
			this.m_ISOCountryData.Add(148, "Chad", "TCD", 0);
			this.m_ISOCountryData.Add(152, "Chile", "CHL", 0);
			this.m_ISOCountryData.Add(156, "China", "CHN", 0);
			this.m_ISOCountryData.Add(162, "Christmas Island", "CXR", 0);
			this.m_ISOCountryData.Add(166, "Cocos (Keeling) Islands", "CCK", 0);
			this.m_ISOCountryData.Add(170, "Colombia", "COL", 0);
			this.m_ISOCountryData.Add(174, "Comoros", "COM", 0);
			this.m_ISOCountryData.Add(180, "Congo", "COD", 0);
			this.m_ISOCountryData.Add(178, "Congo", "COG", 0);
			this.m_ISOCountryData.Add(184, "Cook Islands", "COK", 0);
			this.m_ISOCountryData.Add(188, "Costa Rica", "CRI", 0);
			this.m_ISOCountryData.Add(384, "Côte d'Ivoire", "CIV", 0);
			this.m_ISOCountryData.Add(191, "Croatia", "HRV", 0);
			this.m_ISOCountryData.Add(192, "Cuba", "CUB", 0);
			this.m_ISOCountryData.Add(196, "Cyprus", "CYP", 0);
			this.m_ISOCountryData.Add(203, "Czech Republic", "CZE", 0);
			this.m_ISOCountryData.Add(208, "Denmark", "DNK", 0);
			this.m_ISOCountryData.Add(262, "Djibouti", "DJI", 0);
			this.m_ISOCountryData.Add(212, "Dominica", "DMA", 0);
			this.m_ISOCountryData.Add(214, "Dominican Republic", "DOM", 0);
			this.m_ISOCountryData.Add(626, "East Timor", "TMP", 0);
			this.m_ISOCountryData.Add(218, "Ecuador", "ECU", 0);
			this.m_ISOCountryData.Add(818, "Egypt", "EGY", 0);
			this.m_ISOCountryData.Add(222, "El Salvador", "SLV", 0);
			this.m_ISOCountryData.Add(226, "Equatorial Guinea", "GNQ", 0);
			this.m_ISOCountryData.Add(232, "Eritrea", "ERI", 0);
			this.m_ISOCountryData.Add(233, "Estonia", "EST", 0);
			this.m_ISOCountryData.Add(231, "Ethiopia", "ETH", 0);
			this.m_ISOCountryData.Add(238, "Falkland Islands (Malvinas)", "FLK", 0);
			this.m_ISOCountryData.Add(234, "Faroe Islands", "FRO", 0);
			this.m_ISOCountryData.Add(242, "Fiji", "FJI", 0);
			this.m_ISOCountryData.Add(246, "Finland", "FIN", 0);
			this.m_ISOCountryData.Add(254, "French Guiana", "GUF", 0);
			this.m_ISOCountryData.Add(258, "French Polynesia", "PYF", 0);
			this.m_ISOCountryData.Add(260, "French Southern Territories", "ATF", 0);
			this.m_ISOCountryData.Add(266, "Gabon", "GAB", 0);
			this.m_ISOCountryData.Add(270, "Gambia", "GMB", 0);
			this.m_ISOCountryData.Add(268, "Georgia", "GEO", 0);
			this.m_ISOCountryData.Add(288, "Ghana", "GHA", 0);
			this.m_ISOCountryData.Add(292, "Gibraltar", "GIB", 0);
			this.m_ISOCountryData.Add(300, "Greece", "GRC", 0);
			this.m_ISOCountryData.Add(304, "Greenland", "GRL", 0);
			this.m_ISOCountryData.Add(308, "Grenada", "GRD", 0);
			this.m_ISOCountryData.Add(312, "Guadaloupe", "GLP", 0);
			this.m_ISOCountryData.Add(316, "Guam", "GUM", 0);
			this.m_ISOCountryData.Add(320, "Guatemala", "GTM", 0);
			this.m_ISOCountryData.Add(831, "Guernsey", "GGY", 0);
			this.m_ISOCountryData.Add(324, "Guinea", "GIN", 0);
			this.m_ISOCountryData.Add(624, "Guinea-Bissau", "GNB", 0);
			this.m_ISOCountryData.Add(328, "Guyana", "GUY", 0);
			this.m_ISOCountryData.Add(332, "Haiti", "HTI", 0);
			this.m_ISOCountryData.Add(334, "Heard Island and McDonald Islands", "HMD", 0);
			this.m_ISOCountryData.Add(340, "Honduras", "HND", 0);
			this.m_ISOCountryData.Add(344, "Hong Kong", "HKG", 0);
			this.m_ISOCountryData.Add(348, "Hungary", "HUN", 0);
			this.m_ISOCountryData.Add(352, "Iceland", "ISL", 0);
			this.m_ISOCountryData.Add(356, "India", "IND", 0);
			this.m_ISOCountryData.Add(360, "Indonesia", "IDN", 0);
			this.m_ISOCountryData.Add(364, "Iran", "IRN", 0);
			this.m_ISOCountryData.Add(368, "Iraq", "IRQ", 0);
			this.m_ISOCountryData.Add(372, "Ireland", "IRL", 0);
			this.m_ISOCountryData.Add(833, "Isle of Man", "IMN", 0);
			this.m_ISOCountryData.Add(376, "Israel", "ISR", 0);
			this.m_ISOCountryData.Add(380, "Italy", "ITA", 0);
			this.m_ISOCountryData.Add(388, "Jamaica", "JAM", 0);
			this.m_ISOCountryData.Add(392, "Japan", "JPN", 0);
			this.m_ISOCountryData.Add(832, "Jersey", "JEY", 0);
			this.m_ISOCountryData.Add(400, "Jordan", "JOR", 0);
			this.m_ISOCountryData.Add(398, "Kazakhstan", "KAZ", 0);
			this.m_ISOCountryData.Add(404, "Kenya", "KEN", 0);
			this.m_ISOCountryData.Add(296, "Kiribati", "KIR", 0);
			this.m_ISOCountryData.Add(410, "Korea", "KOR", 0);
			this.m_ISOCountryData.Add(408, "Korea", "PRK", 0);
			this.m_ISOCountryData.Add(414, "Kuwait", "KWT", 0);
			this.m_ISOCountryData.Add(417, "Kyrgyzstan", "KGZ", 0);
			this.m_ISOCountryData.Add(418, "Lao", "LAO", 0);
			this.m_ISOCountryData.Add(428, "Latvia", "LVA", 0);
			this.m_ISOCountryData.Add(422, "Lebanon", "LBN", 0);
			this.m_ISOCountryData.Add(426, "Lesotho", "LSO", 0);
			this.m_ISOCountryData.Add(430, "Liberia", "LBR", 0);
			this.m_ISOCountryData.Add(434, "Libyan Arab Jamahiriya", "LBY", 0);
			this.m_ISOCountryData.Add(438, "Liechtenstein", "LIE", 0);
			this.m_ISOCountryData.Add(440, "Lithuania", "LTU", 0);
			this.m_ISOCountryData.Add(442, "Luxembourg", "LUX", 0);
			this.m_ISOCountryData.Add(446, "Macau", "MAC", 0);
			this.m_ISOCountryData.Add(807, "Macedonia", "MKD", 0);
			this.m_ISOCountryData.Add(450, "Madagascar", "MDG", 0);
			this.m_ISOCountryData.Add(454, "Malawi", "MWI", 0);
			this.m_ISOCountryData.Add(458, "Malaysia", "MYS", 0);
			this.m_ISOCountryData.Add(462, "Maldives", "MDV", 0);
			this.m_ISOCountryData.Add(466, "Mali", "MLI", 0);
			this.m_ISOCountryData.Add(470, "Malta", "MLT", 0);
			this.m_ISOCountryData.Add(584, "Marshall Islands", "MHL", 0);
			this.m_ISOCountryData.Add(474, "Martinique", "MTQ", 0);
			this.m_ISOCountryData.Add(478, "Mauritania Islamic", "MRT", 0);
			this.m_ISOCountryData.Add(480, "Mauritius", "MUS", 0);
			this.m_ISOCountryData.Add(175, "Mayotte", "MYT", 0);
			this.m_ISOCountryData.Add(484, "Mexico", "MEX", 0);
			this.m_ISOCountryData.Add(583, "Micronesia", "FSM", 0);
			this.m_ISOCountryData.Add(498, "Moldova", "MDA", 0);
			this.m_ISOCountryData.Add(492, "Monaco", "MCO", 0);
			this.m_ISOCountryData.Add(496, "Mongolia", "MNG", 0);
			this.m_ISOCountryData.Add(499, "Montenegro", "MNE", 0);
			this.m_ISOCountryData.Add(500, "Montserrat", "MSR", 0);
			this.m_ISOCountryData.Add(504, "Morocco", "MAR", 0);
			this.m_ISOCountryData.Add(508, "Mozambique", "MOZ", 0);
			this.m_ISOCountryData.Add(104, "Myanmar", "MMR", 0);
			this.m_ISOCountryData.Add(516, "Namibia", "NAM", 0);
			this.m_ISOCountryData.Add(520, "Nauru", "NRU", 0);
			this.m_ISOCountryData.Add(524, "Nepal", "NPL", 0);
			this.m_ISOCountryData.Add(528, "Netherlands", "NLD", 0);
			this.m_ISOCountryData.Add(530, "Netherlands Antilles", "ANT", 0);
			this.m_ISOCountryData.Add(540, "New Caledonia", "NCL", 0);
			this.m_ISOCountryData.Add(554, "New Zealand", "NZL", 0);
			this.m_ISOCountryData.Add(558, "Nicaragua", "NIC", 0);
			this.m_ISOCountryData.Add(562, "Niger", "NER", 0);
			this.m_ISOCountryData.Add(566, "Nigeria", "NGA", 0);
			this.m_ISOCountryData.Add(570, "Niue", "NIU", 0);
			this.m_ISOCountryData.Add(574, "Norfolk Island", "NFK", 0);
			this.m_ISOCountryData.Add(580, "Northern Mariana Islands", "MNP", 0);
			this.m_ISOCountryData.Add(578, "Norway", "NOR", 0);
			this.m_ISOCountryData.Add(512, "Oman", "OMN", 0);
			this.m_ISOCountryData.Add(586, "Pakistan", "PAK", 0);
			this.m_ISOCountryData.Add(585, "Palau", "PLW", 0);
			this.m_ISOCountryData.Add(275, "Palestine", "PSE", 0);
			this.m_ISOCountryData.Add(591, "Panama", "PAN", 0);
			this.m_ISOCountryData.Add(598, "Papua New Guinea", "PNG", 0);
			this.m_ISOCountryData.Add(600, "Paraguay", "PRY", 0);
			this.m_ISOCountryData.Add(604, "Peru", "PER", 0);
			this.m_ISOCountryData.Add(608, "Philippines", "PHL", 0);
			this.m_ISOCountryData.Add(612, "Pitcairn", "PCN", 0);
			this.m_ISOCountryData.Add(616, "Poland", "POL", 0);
			this.m_ISOCountryData.Add(620, "Portugal", "PRT", 0);
			this.m_ISOCountryData.Add(630, "Puerto Rico", "PRI", 0);
			this.m_ISOCountryData.Add(634, "Qatar", "QAT", 0);
			this.m_ISOCountryData.Add(638, "Réunion", "REU", 0);
			this.m_ISOCountryData.Add(642, "Romania", "ROM", 0);
			this.m_ISOCountryData.Add(643, "Russian Federation", "RUS", 0);
			this.m_ISOCountryData.Add(646, "Rwanda", "RWA", 0);
			this.m_ISOCountryData.Add(652, "Saint Barthélemy", "BLM", 0);
			this.m_ISOCountryData.Add(654, "Saint Helena", "SHN", 0);
			this.m_ISOCountryData.Add(659, "Saint Kitts and Nevis", "KNA", 0);
			this.m_ISOCountryData.Add(662, "Saint Lucia", "LCA", 0);
			this.m_ISOCountryData.Add(663, "Saint Martin (French part)", "MAF", 0);
			this.m_ISOCountryData.Add(666, "Saint Pierre and Miquelon", "SPM", 0);
			this.m_ISOCountryData.Add(670, "Saint Vincent and the Grenadines", "VCT", 0);
			this.m_ISOCountryData.Add(882, "Samoa", "WSM", 0);
			this.m_ISOCountryData.Add(674, "San Marino", "SMR", 0);
			this.m_ISOCountryData.Add(678, "São Tomé and Príncipe Democratic", "STP", 0);
			this.m_ISOCountryData.Add(682, "Saudi Arabia", "SAU", 0);
			this.m_ISOCountryData.Add(686, "Senegal", "SEN", 0);
			this.m_ISOCountryData.Add(688, "Serbia", "SRB", 0);
			this.m_ISOCountryData.Add(690, "Seychelles", "SYC", 0);
			this.m_ISOCountryData.Add(694, "Sierra Leone", "SLE", 0);
			this.m_ISOCountryData.Add(702, "Singapore", "SGP", 0);
			this.m_ISOCountryData.Add(703, "Slovakia", "SVK", 0);
			this.m_ISOCountryData.Add(705, "Slovenia", "SVN", 0);
			this.m_ISOCountryData.Add(90, "Solomon Islands", "SLB", 0);
			this.m_ISOCountryData.Add(706, "Somalia", "SOM", 0);
			this.m_ISOCountryData.Add(710, "South Africa", "ZAF", 0);
			this.m_ISOCountryData.Add(239, "South Georgia and the South Sandwich Islands", "SGS", 0);
			this.m_ISOCountryData.Add(724, "Spain", "ESP", 0);
			this.m_ISOCountryData.Add(144, "Sri Lanka", "LKA", 0);
			this.m_ISOCountryData.Add(736, "Sudan", "SDN", 0);
			this.m_ISOCountryData.Add(740, "Suriname", "SUR", 0);
			this.m_ISOCountryData.Add(744, "Svalbard and Jan Mayen", "SJM", 0);
			this.m_ISOCountryData.Add(748, "Swaziland", "SWZ", 0);
			this.m_ISOCountryData.Add(752, "Sweden", "SWE", 0);
			this.m_ISOCountryData.Add(756, "Switzerland", "CHE", 0);
			this.m_ISOCountryData.Add(760, "Syrian Arab Republic", "SYR", 0);
			this.m_ISOCountryData.Add(158, "Taiwan,", "TWN", 0);
			this.m_ISOCountryData.Add(762, "Tajikistan", "TJK", 0);
			this.m_ISOCountryData.Add(834, "Tanzania", "TZA", 0);
			this.m_ISOCountryData.Add(764, "Thailand", "THA", 0);
			this.m_ISOCountryData.Add(768, "Togo", "TGO", 0);
			this.m_ISOCountryData.Add(772, "Tokelau", "TKL", 0);
			this.m_ISOCountryData.Add(776, "Tonga", "TON", 0);
			this.m_ISOCountryData.Add(780, "Trinidad and Tobago", "TTO", 0);
			this.m_ISOCountryData.Add(788, "Tunisia", "TUN", 0);
			this.m_ISOCountryData.Add(792, "Turkey", "TUR", 0);
			this.m_ISOCountryData.Add(795, "Turkmenistan", "TKM", 0);
			this.m_ISOCountryData.Add(796, "Turks and Caicos Islands", "TCA", 0);
			this.m_ISOCountryData.Add(798, "Tuvalu", "TUV", 0);
			this.m_ISOCountryData.Add(800, "Uganda", "UGA", 0);
			this.m_ISOCountryData.Add(804, "Ukraine", "UKR", 0);
			this.m_ISOCountryData.Add(784, "United Arab Emirates", "ARE", 0);
			this.m_ISOCountryData.Add(581, "United States Minor Outlying Islands", "UMI", 0);
			this.m_ISOCountryData.Add(858, "Uruguay Eastern", "URY", 0);
			this.m_ISOCountryData.Add(860, "Uzbekistan", "UZB", 0);
			this.m_ISOCountryData.Add(548, "Vanuatu", "VUT", 0);
			this.m_ISOCountryData.Add(336, "Vatican City State", "VAT", 0);
			this.m_ISOCountryData.Add(862, "Venezuela", "VEN", 0);
			this.m_ISOCountryData.Add(704, "Vietnam", "VNM", 0);
			this.m_ISOCountryData.Add(92, "Virgin Islands, British", "VGB", 0);
			this.m_ISOCountryData.Add(850, "Virgin Islands, U.S.", "VIR", 0);
			this.m_ISOCountryData.Add(876, "Wallis and Futuna", "WLF", 0);
			this.m_ISOCountryData.Add(732, "Western Sahara", "ESH", 0);
			this.m_ISOCountryData.Add(887, "Yemen", "YEM", 0);
			this.m_ISOCountryData.Add(894, "Zambia", "ZMB", 0);
			this.m_ISOCountryData.Add(716, "Zimbabwe", "ZWE", 0);
		}

        private void InitCurrencyCodes()
        {
			// These five codes are the same ones GetCultureInfo handles. A currency added here
			// without a matching case there would get null from GetCultureInfo.
			this.m_ISOCurrencyData = new ISOCurrencyList();
			this.m_ISOCurrencyData.Add(826, "Pound Sterling", "GBP", "United Kingdom", 2, true);
			this.m_ISOCurrencyData.Add(840, "US Dollar", "USD", "United States", 2, true);
			this.m_ISOCurrencyData.Add(978, "Euro", "EUR", "Euro", 2, true);
			this.m_ISOCurrencyData.Add(36, "Australian Dollar", "AUD", "Australia", 2, true);
			this.m_ISOCurrencyData.Add(124, "Canadian Dollar", "CAD", "Canada", 2, true);
        }

        /// <summary>
        /// Copies status, message and error list for every reply, then the transaction-specific
        /// fields only when the reply type carries them.
        /// </summary>
        private void BuildLastTransactionResult(GatewayOutput gateway_output, BaseOutputMessage output_msg)
        {
            m_lastTransactionResult.StatusCode = gateway_output.StatusCode;
            m_lastTransactionResult.Message = gateway_output.Message;
            m_lastTransactionResult.SetErrorDetails(gateway_output.ErrorMessages);
            // For any other message type the auth code, amount, cross reference and check results
            // keep the values set by Clear.
            if (output_msg is TransactionOutputMessage)
            {
                TransactionOutputMessage msg = output_msg as TransactionOutputMessage;
                m_lastTransactionResult.AuthCode = msg.AuthCode;
                m_lastTransactionResult.AmountReceived = NullableIntToInt(msg.AmountReceived);
                m_lastTransactionResult.CrossRef = msg.CrossReference;
                // When the reply has no card type data, the card type, issuer and status fields
                // are left as Clear set them.
                if (msg.CardTypeData != null)
                {
                    m_lastTransactionResult.CardType = msg.CardTypeData.CardType;
                    m_lastTransactionResult.CardIssuer = msg.CardTypeData.Issuer;
					m_lastTransactionResult.CardIssueNumStatus = TranslateCardDataStatus(msg.CardTypeData.IssueNumberStatus);
					m_lastTransactionResult.CardStartDateStatus = TranslateCardDataStatus(msg.CardTypeData.StartDateStatus);
                    m_lastTransactionResult.CardLuhnCheckRequired = NullableBoolToBool(msg.CardTypeData.LuhnCheckRequired);
                }
				// A missing CV2 or postcode result is recorded as Unknown rather than left unset.
				m_lastTransactionResult.CV2CheckResult = TranslateCheckResult(msg.CV2CheckResult);
				m_lastTransactionResult.PostcodeCheckResult = TranslateCheckResult(msg.PostCodeCheckResult);
            }
        }

        /// <summary>
        /// Builds the per-request control block from current settings. The AVS and CV2 strings are
        /// null unless their override flag is on.
        /// </summary>
        private TransactionControl GetTransactionControl()
        {
            string strAVS = null;
			if (m_overrideAVSCheck)
			{
				// Each of the four characters is set below. For example, FailOnBoth with only
				// address partials allowed gives "BPFF".
				StringBuilder AVS = new StringBuilder("xxxx");
				// An eCSAVSCheck value without a case here leaves the first character as 'x'.
				switch (m_AVSCheck)
				{
					case eCSAVSCheck.FailOnEither:
						AVS[0] = 'E';
						break;
					case eCSAVSCheck.FailOnBoth:
						AVS[0] = 'B';
								break;
					case eCSAVSCheck.FailOnAddressNumeric:
						AVS[0] = 'A';
								break;
					case eCSAVSCheck.FailOnPostcodeNumeric:
						AVS[0] = 'P';
						break;
					case eCSAVSCheck.NeverFail:
						AVS[0] = 'N';
						break;
				}
				// The second, third and fourth characters are 'P' or 'F' for address partial,
				// postcode partial and pass-if-unknown, in that order.
				AVS[1] = (m_AVSAllowAddressPartial ? 'P' : 'F');
				AVS[2] = (m_AVSAllowPostcodePartial ? 'P' : 'F');
				AVS[3] = m_AVSPassIfUnknown ? 'P' : 'F';
				strAVS = AVS.ToString();
			}

			string strCV2 = null;
			if (m_overrideCV2Check)
			{
				StringBuilder CV2 = new StringBuilder("xx");
				// The first character is 'F' when CV2 must pass and the second is 'P' when unknown
				// passes. The defaults (true, false) therefore give "FF".
				CV2[0] = m_CV2MustPass ? 'F' : 'P';
				CV2[1] = m_CV2PassIfUnknown ? 'P' : 'F';
				strCV2 = CV2.ToString();
			}

			// The duplicate delay is the only numeric setting taken from the instance; the four
			// flags are always true and the last four arguments are always null.
			return new TransactionControl(new NullableBool(true), new NullableBool(true), new NullableBool(true), new NullableBool(true), new NullableInt(this.m_duplicateDelay), strAVS, strCV2, null, null, null, null);
		}

		/// <summary>
		/// Builds a new list of three entry points on every call, each with an increasing second
		/// argument of 100, 200 and 300.
		/// </summary>
		private RequestGatewayEntryPointList GetGatewayEntryPointList()
		{
			RequestGatewayEntryPointList gatewayEntryPoints = new RequestGatewayEntryPointList();
			gatewayEntryPoints.Add(new RequestGatewayEntryPoint("https://gw1.cardsaveonlinepayments.com:4430", 100, 2));
			gatewayEntryPoints.Add(new RequestGatewayEntryPoint("https://gw2.cardsaveonlinepayments.com:4430", 200, 2));
			gatewayEntryPoints.Add(new RequestGatewayEntryPoint("https://gw3.cardsaveonlinepayments.com:4430", 300, 2));
			return gatewayEntryPoints;
		}

		/// <summary>
		/// Maps a missing or empty value to 0, so a real zero and an absent value cannot be told
		/// apart in the result.
		/// </summary>
		private int NullableIntToInt(NullableInt value)
		{
			if (value == null || !value.HasValue)
			{
				return 0;
			}
			else
			{
				return value.Value;
			}
		}

		/// <summary>
		/// Maps a missing or empty value to false, so a real false and an absent value look the
		/// same.
		/// </summary>
		private bool NullableBoolToBool(NullableBool value)
		{
			if (value == null || !value.HasValue)
			{
				return false;
			}
			else
			{
				return value.Value;
			}
		}

		/// <summary>
		/// Maps a missing or empty status to Unknown; otherwise the reply's value is returned as it
		/// stands.
		/// </summary>
		private eCSCardDataStatus TranslateCardDataStatus(NullableCARD_DATA_STATUS value)
		{
			if (value == null || !value.HasValue)
			{
				return eCSCardDataStatus.Unknown;
			}
			else
			{
				return value.Value;
			}
		}

		/// <summary>
		/// Maps a missing or empty check result to Unknown; otherwise the reply's value is returned
		/// as it stands.
		/// </summary>
		private eCSCheckResult TranslateCheckResult(NullableCHECK_RESULT value)
		{
			if (value == null || !value.HasValue)
			{
				return eCSCheckResult.Unknown;
			}
			else
			{
				return (value.Value);
			}
		}
    }
}
