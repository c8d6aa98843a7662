// Stands in for the CardSave payment gateway SDK (namespace ThePaymentGateway.Common), which no
// registry serves: the lists and data classes FenvoLio.cCardSave and FenleRel.cCardSave use, with
// only the members they call. The data classes keep what they are given. The SDK's enums reach the
// callers as their own enum types: an Enum is taken in, and a value is handed back as an EnumValue
// that converts to whichever enum type it is assigned to.
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace ThePaymentGateway.Common
{
    public class StringList
    {
        private readonly List<string> m_items = new List<string>();
        public int Count { get { return m_items.Count; } }
        public string this[int index] { get { return m_items[index]; } }
        public void Add(string item) { m_items.Add(item); }
    }

    public class ISOCountry
    {
        public ISOCountry(int isoCode, string countryName, string countryNameShort, int rank)
        {
            ISOCode = isoCode; CountryName = countryName; CountryNameShort = countryNameShort; Rank = rank;
        }
        public int ISOCode { get; private set; }
        public string CountryName { get; private set; }
        public string CountryNameShort { get; private set; }
        public int Rank { get; private set; }
    }

    public class ISOCountryList
    {
        private readonly List<ISOCountry> m_items = new List<ISOCountry>();
        public int Count { get { return m_items.Count; } }
        public ISOCountry this[int index] { get { return m_items[index]; } }
        public void Add(int isoCode, string countryName, string countryNameShort, int rank)
        {
            m_items.Add(new ISOCountry(isoCode, countryName, countryNameShort, rank));
        }
    }

    public class ISOCurrency
    {
        public ISOCurrency(int isoCode, string currency, string currencyShort, string country, int decimalPlaces, bool flag)
        {
            ISOCode = isoCode; Currency = currency; CurrencyShort = currencyShort; Country = country; DecimalPlaces = decimalPlaces; Flag = flag;
        }
        public int ISOCode { get; private set; }
        public string Currency { get; private set; }
        public string CurrencyShort { get; private set; }
        public string Country { get; private set; }
        public int DecimalPlaces { get; private set; }
        public bool Flag { get; private set; }
    }

    public class ISOCurrencyList
    {
        private readonly List<ISOCurrency> m_items = new List<ISOCurrency>();
        public int Count { get { return m_items.Count; } }
        public ISOCurrency this[int index] { get { return m_items[index]; } }
        public void Add(int isoCode, string currency, string currencyShort, string country, int decimalPlaces, bool flag)
        {
            m_items.Add(new ISOCurrency(isoCode, currency, currencyShort, country, decimalPlaces, flag));
        }
    }

    /// <summary>
    /// An enum value by its number, without its type: converts to whichever enum (or int) it is
    /// assigned to.
    /// </summary>
    public sealed class EnumValue : DynamicObject
    {
        private readonly int m_code;
        public EnumValue(Enum value) { m_code = Convert.ToInt32(value); }
        public override bool TryConvert(ConvertBinder binder, out object result)
        {
            Type type = Nullable.GetUnderlyingType(binder.Type) ?? binder.Type;
            if (type.IsEnum) result = Enum.ToObject(type, m_code);
            else if (type == typeof(int) || type == typeof(object)) result = m_code;
            else { result = null; return false; }
            return true;
        }
        public override string ToString() { return m_code.ToString(); }
    }

    public class NullableInt
    {
        public NullableInt(int value) { HasValue = true; Value = value; }
        public bool HasValue { get; private set; }
        public int Value { get; private set; }
    }

    public class NullableBool
    {
        public NullableBool(bool value) { HasValue = true; Value = value; }
        public bool HasValue { get; private set; }
        public bool Value { get; private set; }
    }

    /// <summary>An enum value that may be missing; Value converts to the caller's enum type.</summary>
    public abstract class NullableEnum
    {
        private readonly EnumValue m_value;
        protected NullableEnum(Enum value) { m_value = value == null ? null : new EnumValue(value); }
        public bool HasValue { get { return m_value != null; } }
        public dynamic Value
        {
            get
            {
                if (m_value == null) throw new InvalidOperationException("No value");
                return m_value;
            }
        }
    }

    public class NullableTRANSACTION_TYPE : NullableEnum { public NullableTRANSACTION_TYPE(Enum value) : base(value) { } }
    public class NullableCARD_DATA_STATUS : NullableEnum { public NullableCARD_DATA_STATUS(Enum value) : base(value) { } }
    public class NullableCHECK_RESULT : NullableEnum { public NullableCHECK_RESULT(Enum value) : base(value) { } }

    public class AddressDetails
    {
        public AddressDetails(string address1, string address2, string address3, string address4, string city, string state, string postCode, NullableInt countryCode)
        {
            Address1 = address1; Address2 = address2; Address3 = address3; Address4 = address4;
            City = city; State = state; PostCode = postCode; CountryCode = countryCode;
        }
        public string Address1 { get; private set; }
        public string Address2 { get; private set; }
        public string Address3 { get; private set; }
        public string Address4 { get; private set; }
        public string City { get; private set; }
        public string State { get; private set; }
        public string PostCode { get; private set; }
        public NullableInt CountryCode { get; private set; }
    }

    public class CustomerDetails
    {
        public CustomerDetails(AddressDetails billingAddress, string emailAddress, string phoneNumber, string customerIPAddress)
        {
            BillingAddress = billingAddress; EmailAddress = emailAddress; PhoneNumber = phoneNumber; CustomerIPAddress = customerIPAddress;
        }
        public AddressDetails BillingAddress { get; private set; }
        public string EmailAddress { get; private set; }
        public string PhoneNumber { get; private set; }
        public string CustomerIPAddress { get; private set; }
    }

    public class CreditCardDate
    {
        public CreditCardDate(NullableInt month, NullableInt year) { Month = month; Year = year; }
        public NullableInt Month { get; private set; }
        public NullableInt Year { get; private set; }
    }

    public class CardDetails
    {
        public CardDetails(string cardName, string cardNumber, CreditCardDate expiryDate, CreditCardDate startDate, string issueNumber, string cv2)
        {
            CardName = cardName; CardNumber = cardNumber; ExpiryDate = expiryDate; StartDate = startDate; IssueNumber = issueNumber; CV2 = cv2;
        }
        public string CardName { get; private set; }
        public string CardNumber { get; private set; }
        public CreditCardDate ExpiryDate { get; private set; }
        public CreditCardDate StartDate { get; private set; }
        public string IssueNumber { get; private set; }
        public string CV2 { get; private set; }
    }

    public class MerchantDetails
    {
        public MerchantDetails(string merchantID, string password) { MerchantID = merchantID; Password = password; }
        public string MerchantID { get; private set; }
        public string Password { get; private set; }
    }

    public class MessageDetails
    {
        public MessageDetails(NullableTRANSACTION_TYPE transactionType, string crossReference, NullableBool newTransaction)
        {
            TransactionType = transactionType; CrossReference = crossReference; NewTransaction = newTransaction;
        }
        public NullableTRANSACTION_TYPE TransactionType { get; private set; }
        public string CrossReference { get; private set; }
        public NullableBool NewTransaction { get; private set; }
    }

    /// <summary>
    /// The callers pass four switches (all true) and four trailing values (all null) that they do not
    /// name; these are taken and not kept.
    /// </summary>
    public class TransactionControl
    {
        public TransactionControl(NullableBool switch1, NullableBool switch2, NullableBool switch3, NullableBool switch4, NullableInt duplicateDelay,
                                  string avsOverridePolicy, string cv2OverridePolicy, object extra1, object extra2, object extra3, object extra4)
        {
            DuplicateDelay = duplicateDelay; AVSOverridePolicy = avsOverridePolicy; CV2OverridePolicy = cv2OverridePolicy;
        }
        public NullableInt DuplicateDelay { get; private set; }
        public string AVSOverridePolicy { get; private set; }
        public string CV2OverridePolicy { get; private set; }
    }

    public class TransactionDetails
    {
        /// <summary>A card transaction of the given type.</summary>
        public TransactionDetails(Enum transactionType, NullableInt amount, NullableInt currencyCode, string orderID, string orderDescription, TransactionControl transactionControl, object extra)
            : this(new MessageDetails(new NullableTRANSACTION_TYPE(transactionType), null, null), amount, currencyCode, orderID, orderDescription, transactionControl, extra)
        {
        }
        /// <summary>A transaction described by message details (type, cross reference, new-transaction flag).</summary>
        public TransactionDetails(MessageDetails messageDetails, NullableInt amount, NullableInt currencyCode, string orderID, string orderDescription, TransactionControl transactionControl, object extra)
        {
            MessageDetails = messageDetails; Amount = amount; CurrencyCode = currencyCode; OrderID = orderID; OrderDescription = orderDescription; TransactionControl = transactionControl;
        }
        public MessageDetails MessageDetails { get; private set; }
        public NullableInt Amount { get; private set; }
        public NullableInt CurrencyCode { get; private set; }
        public string OrderID { get; private set; }
        public string OrderDescription { get; private set; }
        public TransactionControl TransactionControl { get; private set; }
    }
}
