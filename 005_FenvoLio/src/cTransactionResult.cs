using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using ThePaymentGateway.Common;

namespace FenvoLio
{
    /// <summary>
    /// This represents the result of your transaction. After your Authorise or Refund calls have completed 
    /// you can inspect this class to find out more information
    /// </summary>
    public class cTransactionResult
    {
        /// <summary>
        /// This is the status code of the transaction; 0 means the transaction was successful
        /// </summary>
        public int StatusCode { get; set; }
        /// <summary>
        /// This is the top 255 characters on the results page sent back from the gateway
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// The backing list is never replaced, only cleared and refilled, so Clear and
        /// SetErrorDetails act on the same instance.
        /// </summary>
        List<string> m_errorDetails = new List<string>();
        /// <summary>
        /// This will contain any additional error information that was sent to us from the redirect payment gateway
        /// </summary>
        public string[] ErrorDetails { get { return m_errorDetails.ToArray(); } }
        /// <summary>
        /// Copies the error details from the specified lst into the results object
        /// </summary>
        public void SetErrorDetails(StringList lst)
        {
            // Existing details are removed first so the list holds only the latest gateway
            // response; an empty lst leaves it empty.
            m_errorDetails.Clear();
            for (int i = 0; i < lst.Count; ++i)
            {
                m_errorDetails.Add(lst[i]);
            }

        }
        /// <summary>
        /// This is the authorisation code sent back from the gateway
        /// </summary>
        public string AuthCode { get; set; }
        /// <summary>
        /// This is how much was actually authorised on the specified payment card
        /// </summary>
        public decimal AmountReceived { get; set; }
        /// <summary>
        /// This is the CrossReference sent back from the gateway which uniquely identifies this transactions
        /// </summary>
        public string CrossRef { get; set; }
        /// <summary>
        /// This represents the type of payment card
        /// </summary>
        public eCardType CardType { get; set; }
        /// <summary>
        /// This represents the issuer of the card, for applicable card types only (such as Maestro and Solo). 
        /// If it is blank then it is not provided. This is an 'AS-IS' value sent from the gateway.
        /// </summary>
        public string CardIssuer { get; set; }
        /// <summary>
        /// This represents the status of the IssueNumber as returned from the gateway, for applicable card types (such as Maestro and Solo).
        /// </summary>
        public eCardDataStatus CardIssueNumStatus { get; set; }
        /// <summary>
        /// This represents the status of the Start Date, as returned from the gateway, for applicable card types (such as Maestro and Solo).
        /// </summary>
        public eCardDataStatus CardStartDateStatus { get; set; }
        /// <summary>
        /// This indicates whether a Luhn Check was needed or required.
        /// By default, Luhn Checking is turned off, however this flag
        /// will be set if the gateway determines that it should have been
        /// turned on in order to process the card details in the transaction.
        /// </summary>
        public bool CardLuhnCheckRequired { get; set; }

        /// <summary>
        /// This represents the result of Card Verification checking on CV2 data. If CardVerificationCheck
        /// was set to eCardVerificationCheck.None, then this will be set to eCheckResult.Unknown.
        /// </summary>
        public eCheckResult CV2CheckResult { get; set; }
        /// <summary>
        /// This represents the result of Card Verification checking on Postcode only. If CardVerificationCheck
        /// was set to eCardVerificationCheck.None, then this will be set to eCheckResult.Unknown.
        /// </summary>
        public eCheckResult PostcodeCheckResult { get; set; }

        /// <summary>
        /// Returns a new instance of this class with all values set to default.
        /// </summary>
        public cTransactionResult()
        {
            // Calling Clear here gives one place that defines the defaults, so a new instance and
            // a reset instance always start out the same.
            Clear();
        }

        /// <summary>
        /// Resets all properties back to default settings, clearing all received values from previous transactions
        /// </summary>
        public void Clear()
        {
            // -1 means no result has been received yet. Because only 0 counts as success in
            // ToString, a result that was never filled in reports as failed.
            StatusCode = -1;
            // Strings are set to empty rather than null so readers can use them without a null
            // check.
            Message = "";
            m_errorDetails.Clear();
            AuthCode = "";
            // Nothing has been authorised until the gateway reports an amount.
            AmountReceived = 0M;
            CrossRef = "";
            CardType = eCardType.Unknown;
            CardIssuer = "";
            CardIssueNumStatus = eCardDataStatus.Unknown;
            CardStartDateStatus = eCardDataStatus.Unknown;
            CardLuhnCheckRequired = false;
            CV2CheckResult = eCheckResult.Unknown;
            PostcodeCheckResult = eCheckResult.Unknown;
        }

        /// <summary>
        /// Returns a text representation of the results of the payment gateway call
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // Only a status of exactly 0 is reported as successful; every other value, -1
            // included, is shown with its code, for example "Transaction FAILED (code -1)".
            sb.AppendLine((StatusCode == 0) ? "Transaction SUCCESSFUL" : "Transaction FAILED (code " + StatusCode.ToString() + ")");
            // Reflection picks up every public property, so a property added later appears in the
            // output with no change here; property order is whatever reflection returns, which is
            // not guaranteed to match declaration order.
            PropertyInfo[] pInfo = this.GetType().GetProperties();
            foreach (PropertyInfo p in pInfo)
            {
                // ErrorDetails is skipped because its array value would print only as a type name,
                // and StatusCode is skipped because the header line already reports it; the error
                // lines are written separately below.
                if (p.Name != nameof(cTransactionResult.ErrorDetails) && p.Name != nameof(cTransactionResult.StatusCode))
                {
                    // A null property value prints as an empty string after the colon, because
                    // string concatenation treats null as empty.
                    sb.AppendLine(p.Name + " : " + p.GetValue(this, null));
                }
            }

            // The header is written only when details exist, so a successful result has no empty
            // error section.
            if (m_errorDetails.Count > 0)
            {
                sb.AppendLine("Error Details :-");
                foreach (string item in m_errorDetails)
                    sb.AppendLine(item);
            }

            return sb.ToString();
        }
    }
}
