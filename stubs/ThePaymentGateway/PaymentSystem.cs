// Stands in for the CardSave payment gateway SDK (namespace ThePaymentGateway.PaymentSystem) and the
// gateway behind it, a payment (billing) service that cannot be had here. Only the members
// FenvoLio.cCardSave and FenleRel.cCardSave call. No network: every transaction is answered here.
// The gateway is always reached and answers unpaid (declined, nothing authorised) unless a test has
// called BillingStandIn.PayNext; it keeps what the last transaction sent for a test to read.
using System;
using System.Collections.Generic;
using ThePaymentGateway.Common;

namespace ThePaymentGateway.PaymentSystem
{
    public class RequestGatewayEntryPoint
    {
        public RequestGatewayEntryPoint(string entryPointURL, int metric, int retryAttempts)
        {
            EntryPointURL = entryPointURL; Metric = metric; RetryAttempts = retryAttempts;
        }
        public string EntryPointURL { get; private set; }
        public int Metric { get; private set; }
        public int RetryAttempts { get; private set; }
    }

    public class RequestGatewayEntryPointList : List<RequestGatewayEntryPoint>
    {
    }

    public class GatewayOutput
    {
        public GatewayOutput(int statusCode, string message, StringList errorMessages)
        {
            StatusCode = statusCode; Message = message; ErrorMessages = errorMessages;
        }
        public int StatusCode { get; private set; }
        public string Message { get; private set; }
        public StringList ErrorMessages { get; private set; }
    }

    public class BaseOutputMessage
    {
    }

    public class GetGatewayEntryPointsOutputMessage : BaseOutputMessage
    {
    }

    public class CardTypeData
    {
        public CardTypeData(Enum cardType, string issuer, NullableCARD_DATA_STATUS issueNumberStatus, NullableCARD_DATA_STATUS startDateStatus, NullableBool luhnCheckRequired)
        {
            m_cardType = new EnumValue(cardType); Issuer = issuer; IssueNumberStatus = issueNumberStatus; StartDateStatus = startDateStatus; LuhnCheckRequired = luhnCheckRequired;
        }
        private readonly EnumValue m_cardType;
        /// <summary>Converts to the caller's card type enum.</summary>
        public dynamic CardType { get { return m_cardType; } }
        public string Issuer { get; private set; }
        public NullableCARD_DATA_STATUS IssueNumberStatus { get; private set; }
        public NullableCARD_DATA_STATUS StartDateStatus { get; private set; }
        public NullableBool LuhnCheckRequired { get; private set; }
    }

    public class TransactionOutputMessage : BaseOutputMessage
    {
        public TransactionOutputMessage(string authCode, NullableInt amountReceived, string crossReference, CardTypeData cardTypeData,
                                        NullableCHECK_RESULT cv2CheckResult, NullableCHECK_RESULT postCodeCheckResult)
        {
            AuthCode = authCode; AmountReceived = amountReceived; CrossReference = crossReference; CardTypeData = cardTypeData;
            CV2CheckResult = cv2CheckResult; PostCodeCheckResult = postCodeCheckResult;
        }
        public string AuthCode { get; private set; }
        public NullableInt AmountReceived { get; private set; }
        public string CrossReference { get; private set; }
        public CardTypeData CardTypeData { get; private set; }
        public NullableCHECK_RESULT CV2CheckResult { get; private set; }
        public NullableCHECK_RESULT PostCodeCheckResult { get; private set; }
    }

    /// <summary>What a transaction sends to the gateway.</summary>
    public abstract class GatewayTransaction
    {
        protected GatewayTransaction(RequestGatewayEntryPointList entryPoints, MerchantDetails merchantDetails, TransactionDetails transactionDetails,
                                     CardDetails cardDetails, CustomerDetails customerDetails, string passOutData)
        {
            EntryPoints = entryPoints; MerchantDetails = merchantDetails; TransactionDetails = transactionDetails;
            CardDetails = cardDetails; CustomerDetails = customerDetails; PassOutData = passOutData;
        }
        public RequestGatewayEntryPointList EntryPoints { get; private set; }
        public MerchantDetails MerchantDetails { get; private set; }
        public TransactionDetails TransactionDetails { get; private set; }
        public CardDetails CardDetails { get; private set; }
        public CustomerDetails CustomerDetails { get; private set; }
        public string PassOutData { get; private set; }

        /// <summary>True when the gateway was reached; its answer is in the two outputs.</summary>
        public bool ProcessTransaction(out GatewayOutput gatewayOutput, out TransactionOutputMessage transactionOutputMessage)
        {
            return BillingStandIn.Answer(this, out gatewayOutput, out transactionOutputMessage);
        }
    }

    public class CardDetailsTransaction : GatewayTransaction
    {
        public CardDetailsTransaction(RequestGatewayEntryPointList entryPoints, MerchantDetails merchantDetails, TransactionDetails transactionDetails,
                                      CardDetails cardDetails, CustomerDetails customerDetails, string passOutData)
            : base(entryPoints, merchantDetails, transactionDetails, cardDetails, customerDetails, passOutData)
        {
        }
    }

    public class CrossReferenceTransaction : GatewayTransaction
    {
        public CrossReferenceTransaction(RequestGatewayEntryPointList entryPoints, MerchantDetails merchantDetails, TransactionDetails transactionDetails,
                                         CardDetails overrideCardDetails, CustomerDetails customerDetails, string passOutData)
            : base(entryPoints, merchantDetails, transactionDetails, overrideCardDetails, customerDetails, passOutData)
        {
        }
    }

    public class GetGatewayEntryPoints
    {
        private readonly MerchantDetails m_merchantDetails;

        public GetGatewayEntryPoints(RequestGatewayEntryPointList entryPoints, MerchantDetails merchantDetails, string passOutData)
        {
            m_merchantDetails = merchantDetails;
        }

        /// <summary>Status 0 when a merchant ID and password are given; otherwise 30 with the missing items as error lines.</summary>
        public bool ProcessTransaction(out GatewayOutput gatewayOutput, out GetGatewayEntryPointsOutputMessage outputMessage)
        {
            StringList errors = new StringList();
            if (m_merchantDetails == null || string.IsNullOrEmpty(m_merchantDetails.MerchantID))
                errors.Add("A merchant ID is required");
            if (m_merchantDetails == null || string.IsNullOrEmpty(m_merchantDetails.Password))
                errors.Add("A merchant password is required");
            gatewayOutput = errors.Count == 0 ? new GatewayOutput(0, "Entry points returned", errors)
                                              : new GatewayOutput(30, "Invalid merchant details", errors);
            outputMessage = new GetGatewayEntryPointsOutputMessage();
            return true;
        }
    }

    /// <summary>
    /// The billing gateway's answers. Unpaid by default: each transaction is declined (status 5)
    /// with a new cross reference and nothing authorised. Only a test's own call to PayNext makes
    /// the next transaction paid.
    /// </summary>
    public static class BillingStandIn
    {
        private static readonly object s_lock = new object();
        private static int s_counter;
        private static string s_payAuthCode;
        private static Enum s_payCardType;

        /// <summary>What the last card or cross-reference transaction sent.</summary>
        public static GatewayTransaction LastTransaction { get; private set; }

        /// <summary>For tests only: the next transaction is paid with this auth code and card type.</summary>
        public static void PayNext(string authCode, Enum cardType)
        {
            lock (s_lock) { s_payAuthCode = authCode; s_payCardType = cardType; }
        }

        internal static bool Answer(GatewayTransaction transaction, out GatewayOutput gatewayOutput, out TransactionOutputMessage outputMessage)
        {
            lock (s_lock)
            {
                LastTransaction = transaction;
                // The cross reference is the UTC time as twelve digits (yyMMddHHmmss) followed by
                // the call counter padded to six digits, so the third transaction of a run ends in
                // 000003; the counter keeps two transactions in the same second apart.
                string crossReference = DateTime.UtcNow.ToString("yyMMddHHmmss") + (++s_counter).ToString("D6");
                StringList errors = new StringList();
                if (s_payAuthCode != null)
                {
                    gatewayOutput = new GatewayOutput(0, "AuthCode: " + s_payAuthCode, errors);
                    // A paid answer reports the requested amount as received and carries the card
                    // type given to PayNext; the issuer is empty and the check results are null.
                    outputMessage = new TransactionOutputMessage(s_payAuthCode, transaction.TransactionDetails.Amount, crossReference,
                                                                 new CardTypeData(s_payCardType, "", null, null, null), null, null);
                    // Clearing both settings makes PayNext good for one transaction only: the next
                    // one is declined again unless the test calls PayNext anew.
                    s_payAuthCode = null;
                    s_payCardType = null;
                }
                else
                {
                    errors.Add("No payment is taken by this stand-in");
                    gatewayOutput = new GatewayOutput(5, "Card declined", errors);
                    outputMessage = new TransactionOutputMessage("", null, crossReference, null, null, null);
                }
                return true;
            }
        }
    }
}
