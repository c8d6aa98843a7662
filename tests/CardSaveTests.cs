/*
 * Runs the same card-payment checks against FenvoLio.cCardSave and FenleRel.cCardSave through
 * dynamic, so one test body serves both types, and the part number picks which type and which enum
 * types are used. The helpers build an instance, parse enum names into the matching enum type, and
 * load a fixed test card. Each test drives ProcessTransaction or ProcessCrossRefTransaction. It
 * then reads the outcome from LastTransactionResult and the request as it was sent from
 * BillingStandIn.LastTransaction. BillingStandIn.PayNext arms approval for the next transaction
 * only, and without it the tests expect a decline with status 5. BillingStandIn holds its state in
 * statics, so all these tests sit in one class, which xUnit does not run in parallel with itself.
 */
using System;
using System.Linq;
using ThePaymentGateway.PaymentSystem;
using Xunit;

// 005 FenvoLio and 009 FenleRel cCardSave have the same surface with their own enums, so each job is
// run on both (part 5 or 9). One class: the billing stand-in keeps its state in statics.
public class CardSaveTests
{
    /// <summary>
    /// Dynamic binding lets one set of member names work on either type; any part other than 5 gets
    /// the FenleRel type.
    /// </summary>
    static dynamic New(int part) => part == 5 ? (dynamic)new FenvoLio.cCardSave() : new FenleRel.cCardSave();

    /// <summary>
    /// The parsed enum is returned as dynamic so the later call binds to the ProcessTransaction
    /// overload for that enum type; Enum.Parse throws on a name the enum lacks.
    /// </summary>
    static dynamic TransType(int part, string name) =>
        Enum.Parse(part == 5 ? typeof(FenvoLio.eTransactionType) : typeof(FenleRel.eCSTransactionType), name);

    /// <summary>
    /// Returns the card-type value with the static type Enum, which both card-type enums share.
    /// </summary>
    static Enum CardType(int part, string name) =>
        (Enum)Enum.Parse(part == 5 ? typeof(FenvoLio.eCardType) : typeof(FenleRel.eCSCardType), name);

    static dynamic WithCard(int part)
    {
        var cs = New(part);
        // As later assertions read them, the arguments are a start month of 0 (no start date is
        // sent), start year 2019, expiry 12/2027, an empty issue number and CV2 "123".
        cs.SetupCardDetails("A N Other", "4444333322221111", 0, 2019, 12, 2027, "", "123");
        return cs;
    }

    [Theory, InlineData(5), InlineData(9)]
    public void CountryAndCurrencyLookupsListsAndCultures(int part)
    {
        var cs = New(part);
        // Matching ignores case and accepts a full name or a three-letter code. "Congo" gives 180
        // while "COG" gives 178, so a name and a code can resolve to different countries. Names
        // that match nothing give -1 for countries and currencies alike.
        Assert.Equal(826, (int)cs.LookupCountryCode("united KINGDOM"));
        Assert.Equal(250, (int)cs.LookupCountryCode("fra"));
        Assert.Equal(180, (int)cs.LookupCountryCode("Congo"));
        Assert.Equal(178, (int)cs.LookupCountryCode("COG"));
        Assert.Equal(410, (int)cs.LookupCountryCode("korea"));
        Assert.Equal(-1, (int)cs.LookupCountryCode("Atlantis"));
        Assert.Equal(978, (int)cs.LookupCurrencyCode("euro"));
        Assert.Equal(840, (int)cs.LookupCurrencyCode("usd"));
        Assert.Equal(-1, (int)cs.LookupCurrencyCode("Yen"));

        // The dynamic results are cast to List<string>; each entry has the form "code=name".
        var countries = (System.Collections.Generic.List<string>)cs.GetCountryList();
        Assert.Contains("826=United Kingdom", countries);
        Assert.Contains("36=Australia", countries);
        var currencies = (System.Collections.Generic.List<string>)cs.GetCurrencyList();
        // The currency list holds exactly these five entries in this order.
        Assert.Equal(new[] { "826=Pound Sterling (GBP)", "840=US Dollar (USD)", "978=Euro (EUR)", "36=Australian Dollar (AUD)", "124=Canadian Dollar (CAD)" }, currencies);

        // A currency code maps to a culture, so 978 gives fr-FR; 392 has no mapping and gives
        // null.
        Assert.Equal("fr-FR", ((System.Globalization.CultureInfo)cs.GetCultureInfo(978)).Name);
        Assert.Null((object)cs.GetCultureInfo(392));
    }

    [Theory, InlineData(5), InlineData(9)]
    public void CardTransactionNeedsCardDetailsAndIsDeclinedByUnpaidGateway(int part)
    {
        var cs = New(part);
        // Without card details the call throws instead of returning false.
        Assert.ThrowsAny<Exception>(() => (object)cs.ProcessTransaction(TransType(part, "Sale"), 12.34m, "ORD-1"));

        cs = WithCard(part);
        // With a card but nothing armed, the call returns false with status 5 and a populated
        // error list. A cross reference still comes back, but there is no auth code, nothing is
        // received and the card type stays Unknown.
        Assert.False((bool)cs.ProcessTransaction(TransType(part, "Sale"), 12.34m, "ORD-1"));
        var r = cs.LastTransactionResult;
        Assert.Equal(5, (int)r.StatusCode);
        Assert.Equal("Card declined", (string)r.Message);
        Assert.Equal(new[] { "No payment is taken by this stand-in" }, (string[])r.ErrorDetails);
        Assert.False(string.IsNullOrEmpty((string)r.CrossRef));
        Assert.Equal("", (string)r.AuthCode);
        Assert.Equal(0m, (decimal)r.AmountReceived);
        Assert.Equal("Unknown", r.CardType.ToString());
    }

    [Theory, InlineData(5), InlineData(9)]
    public void CardTransactionPaidWhenGatewayPays(int part)
    {
        var cs = WithCard(part);
        // Arms approval for the next transaction with this auth code and card type.
        BillingStandIn.PayNext("AB1234", CardType(part, "VISA"));
        // This overload also takes a currency code (978) and a description.
        Assert.True((bool)cs.ProcessTransaction(TransType(part, "Sale"), 10.50m, 978, "ORD-2", "Consultation"));
        var r = cs.LastTransactionResult;
        Assert.Equal(0, (int)r.StatusCode);
        Assert.Empty((string[])r.ErrorDetails);
        Assert.Equal("AB1234", (string)r.AuthCode);
        // AmountReceived is in minor units, so 10.50 becomes 1050, while FenleRel's ToString
        // prints it back as "10.50".
        Assert.Equal(1050m, (decimal)r.AmountReceived);
        if (part == 9)
            Assert.Contains("AmountReceived : 10.50" + Environment.NewLine, (string)r.ToString());
        Assert.Equal("VISA", r.CardType.ToString());
        // The start-date and CV2 statuses stay Unknown even on an approved payment.
        Assert.Equal("Unknown", r.CardStartDateStatus.ToString());
        Assert.Equal("Unknown", r.CV2CheckResult.ToString());
        Assert.False(string.IsNullOrEmpty((string)r.CrossRef));

        // Paying is for that one transaction only.
        Assert.False((bool)cs.ProcessTransaction(TransType(part, "Sale"), 10.50m, "ORD-3"));

        // FenleRel's result text puts the point into the minor units, under 1.00 too.
        BillingStandIn.PayNext("AB1235", CardType(part, "VISA"));
        // 0.05 is 5 minor units, and FenleRel must print that back as "0.05".
        Assert.True((bool)cs.ProcessTransaction(TransType(part, "Sale"), 0.05m, "ORD-7"));
        if (part == 9)
            Assert.Contains("AmountReceived : 0.05" + Environment.NewLine, (string)cs.LastTransactionResult.ToString());
    }

    [Theory, InlineData(5), InlineData(9)]
    public void CardTransactionSendsAmountCardCustomerAndOverrides(int part)
    {
        var cs = WithCard(part);
        cs.DefaultCountryCode = 250;
        // "Atlantis" resolves to no country, so the billing address takes DefaultCountryCode, 250,
        // as asserted below.
        cs.SetupCustomer("1 High St", "", "", "", "Leeds", "", "LS1 1AA", "Atlantis", "a@b.c", "0113", "10.0.0.1");
        cs.OverrideAVSCheck = true;
        cs.AVSAllowAddressPartial = true;
        cs.AVSPassIfUnknown = true;
        cs.OverrideCV2Check = true;
        // No currency is passed, so 826 is sent; DefaultCountryCode does not change the currency.
        cs.ProcessTransaction(TransType(part, "Refund"), 12.34m, "ORD-4");

        var sent = BillingStandIn.LastTransaction;
        var d = sent.TransactionDetails;
        Assert.Equal((int)TransType(part, "Refund"), (int)d.MessageDetails.TransactionType.Value);
        // 12.34 is sent as 1234 minor units.
        Assert.Equal(1234, d.Amount.Value);
        Assert.Equal(826, d.CurrencyCode.Value);
        Assert.Equal("ORD-4", d.OrderID);
        Assert.Equal(60, d.TransactionControl.DuplicateDelay.Value);
        // With all three AVS flags on, the AVS policy is "EPFP", and the CV2 override gives "FF".
        Assert.Equal("EPFP", d.TransactionControl.AVSOverridePolicy);
        Assert.Equal("FF", d.TransactionControl.CV2OverridePolicy);
        Assert.Equal("4444333322221111", sent.CardDetails.CardNumber);
        Assert.Equal(12, sent.CardDetails.ExpiryDate.Month.Value);
        // The four-digit expiry year 2027 is sent as 27.
        Assert.Equal(27, sent.CardDetails.ExpiryDate.Year.Value);
        Assert.Null(sent.CardDetails.StartDate);
        Assert.Equal(250, sent.CustomerDetails.BillingAddress.CountryCode.Value);
        Assert.Equal("LS1 1AA", sent.CustomerDetails.BillingAddress.PostCode);
        Assert.Equal("a@b.c", sent.CustomerDetails.EmailAddress);

        // With the overrides off, both policy fields are null rather than empty.
        cs.OverrideAVSCheck = false;
        cs.OverrideCV2Check = false;
        // A start date of 3/2019 is now sent, and a two-digit expiry year of 27 ends up the same
        // as 2027.
        cs.SetupCardDetails("A N Other", "4444333322221111", 3, 2019, 12, 27, "1", "");
        // A null description is accepted, and currency 840 is passed through as given.
        cs.ProcessTransaction(TransType(part, "Sale"), 1m, 840, "ORD-5", null);
        sent = BillingStandIn.LastTransaction;
        Assert.Null(sent.TransactionDetails.TransactionControl.AVSOverridePolicy);
        Assert.Null(sent.TransactionDetails.TransactionControl.CV2OverridePolicy);
        Assert.Equal(840, sent.TransactionDetails.CurrencyCode.Value);
        Assert.Equal(3, sent.CardDetails.StartDate.Month.Value);
        Assert.Equal(19, sent.CardDetails.StartDate.Year.Value);
        Assert.Equal(27, sent.CardDetails.ExpiryDate.Year.Value);
    }

    [Theory, InlineData(5), InlineData(9)]
    public void CrossReferenceTransactionSendsReferenceAndFlagWithoutCard(int part)
    {
        var cs = New(part);
        // No card was set up, yet the request is still built and recorded. It returns false
        // because nothing was armed to approve it.
        Assert.False((bool)cs.ProcessCrossRefTransaction("XREF-1", TransType(part, "Refund"), true, 5m, "ORD-6"));
        var sent = BillingStandIn.LastTransaction;
        var m = sent.TransactionDetails.MessageDetails;
        Assert.IsType<CrossReferenceTransaction>(sent);
        Assert.Equal("XREF-1", m.CrossReference);
        Assert.True(m.NewTransaction.Value);
        Assert.Equal((int)TransType(part, "Refund"), (int)m.TransactionType.Value);
        Assert.Equal(500, sent.TransactionDetails.Amount.Value);
        Assert.Equal("ORD-6", sent.TransactionDetails.OrderID);
        // A cross-reference request carries no CardDetails, and with no customer set the country
        // defaults to 826.
        Assert.Null(sent.CardDetails);
        Assert.Equal(826, sent.CustomerDetails.BillingAddress.CountryCode.Value);
        // The result carries a new cross reference, not the one passed in.
        Assert.NotEqual("XREF-1", (string)cs.LastTransactionResult.CrossRef);
        Assert.Equal(5, (int)cs.LastTransactionResult.StatusCode);
    }

    [Fact]
    public void FenleRelTestConnectionNeedsMerchantIdAndPassword()
    {
        // TestConnection exists only on the FenleRel type; it succeeds with both fields set and
        // leaves the error empty.
        var cs = new FenleRel.cCardSave { MerchantID = "Clinic-1", MerchantPassword = "secret" };
        string error;
        Assert.True(cs.TestConnection(out error));
        Assert.Equal("", error);

        cs.MerchantPassword = "";
        Assert.False(cs.TestConnection(out error));
        // With an empty password the error has several lines: a coded first line and the specific
        // reason on the last line.
        var lines = error.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
        Assert.Equal("Error Code 30: Invalid merchant details", lines[0]);
        Assert.Equal("A merchant password is required", lines.Last());
    }

    [Theory]
    [InlineData(0, "", "Transaction Successful")]
    [InlineData(4, "CARD REFERRED", "Card Referred")]
    [InlineData(5, "Card declined: AVS policy", "Declined on Address")]
    [InlineData(5, "Card declined: cv2 policy", "Declined on CV2")]
    [InlineData(5, "Card declined", "Transaction Failed")]
    [InlineData(30, "Invalid card", "Invalid Card Details")]
    public void FenleRelShortResultText(int status, string message, string expected)
    {
        // ToShortString chooses its text by status code. For status 5 it also reads the message:
        // mentions of the AVS or CV2 policy give the specific decline text, and a plain decline
        // gives "Transaction Failed".
        var r = new FenleRel.cCSTransactionResult { StatusCode = status, Message = message };
        Assert.Equal(expected, r.ToShortString());
    }
}
