/*
 * Exercises cTextAnywhereSMS and cSMSUtils against a local TextAnywhereService that holds
 * accounts, credits and sent messages. Each test starts a fresh service with a 10-credit account,
 * and requests for the service's real host are pointed at it. Client results are checked through
 * return values and LastError text of the form "#code: text", while the service's Sent list and
 * credit count show what actually arrived. The rest of the file covers number formatting, UK
 * prefix checks and country lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PelroVo;
using Stubs;
using Stubs.TextAnywhere;
using Xunit;

public class PelroVoTests : IDisposable
{
    /// <summary>
    /// A new service per test keeps Sent and the credit count from leaking between tests.
    /// </summary>
    readonly TextAnywhereService service = new TextAnywhereService();

    public PelroVoTests()
    {
        // The proxies' URL setting names the real service; send its host to the stand-in.
        LocalRedirect.Point("http://www.textapp.net/", service.Url);
        service.AddAccount("clinic", "secret", 10);
    }

    public void Dispose() { service.Dispose(); }

    /// <summary>
    /// The password parameter lets a test build a client with wrong credentials.
    /// </summary>
    static cTextAnywhereSMS Sms(string password = "secret")
    {
        return new cTextAnywhereSMS { Username = "clinic", Password = password, OriginatorText = "Clinic" };
    }

    [Fact]
    public void TestServiceChecksTheAccountAndSendsNothing()
    {
        using (var sms = Sms())
        {
            // TestService only checks the account: nothing is sent and no credit is taken.
            Assert.True(sms.TestService());
            Assert.Equal("#1: Transaction OK", sms.LastError);
        }
        using (var sms = Sms("wrong"))
        {
            Assert.False(sms.TestService());
            Assert.Equal("#201: User not authorised", sms.LastError);
        }
        Assert.Empty(service.Sent);
        Assert.Equal(10, service.CreditsOf("clinic"));
    }

    [Fact]
    public void SendSMSFormatsTheUKNumberAndTakesACredit()
    {
        using (var sms = Sms())
            Assert.True(sms.SendSMS("07700 900123", "Your appointment is at 10:00"));
        var sent = Assert.Single(service.Sent);
        Assert.Equal("+447700900123", sent.Destination);
        Assert.Equal("Your appointment is at 10:00", sent.Body);
        Assert.Equal("Clinic", sent.Originator);
        Assert.Equal(9, service.CreditsOf("clinic"));
    }

    [Fact]
    public void SendSMSRefusesLandlinesAndInvalidNumbersWithoutARequest()
    {
        using (var sms = Sms())
        {
            // Landlines and invalid numbers are refused before any request is made, unless
            // CanTextLandlines is set.
            foreach (var landline in new[] { "020 7946 0000", "(020) 7946 0000", "+44 161 496 0000" })
            {
                Assert.False(sms.SendSMS(landline, "Hi"));
                Assert.Equal("Service is not configured to send messages to landlines", sms.LastError);
            }
            Assert.False(sms.SendSMS("abc", "Hi"));
            Assert.Equal("'abc' is not a valid number", sms.LastError);
            Assert.Empty(service.Sent);

            sms.CanTextLandlines = true;
            Assert.True(sms.SendSMS("020 7946 0000", "Hi"));
        }
        Assert.Equal("+442079460000", Assert.Single(service.Sent).Destination);
    }

    [Fact]
    public void SendSMSReportsTheServicesRefusal()
    {
        using (var sms = Sms())
        {
            // An empty body does reach the service and is refused with #307. Adding the account
            // again sets its credits to 0, which gives #204.
            Assert.False(sms.SendSMS("07700 900123", ""));
            Assert.Equal("#307: Body missing", sms.LastError);
            service.AddAccount("clinic", "secret", 0);
            Assert.False(sms.SendSMS("07700 900123", "Hi"));
            Assert.Equal("#204: Insufficient credits", sms.LastError);
        }
        Assert.Empty(service.Sent);
    }

    [Theory]
    [InlineData(eSMSOriginatorType.Text11Chars, "Clinic", 1, "")]
    [InlineData(eSMSOriginatorType.MobileNum, "+447700900456", 4, "")]
    [InlineData(eSMSOriginatorType.Email, "", 2, "desk@clinic.example")]
    public void SendSMSOriginatorTypeDecidesWhatReachesTheService(eSMSOriginatorType type, string originator, int replyMethod, string replyData)
    {
        using (var sms = Sms())
        {
            sms.OriginatorMobile = "+447700900456";
            sms.OriginatorEmail = "desk@clinic.example";
            sms.OriginatorType = type;
            // The originator type decides what is sent. Text11Chars sends the text with reply
            // method 1, and MobileNum sends the mobile number with method 4. Email sends an empty
            // originator with method 2 and the address as reply data.
            Assert.True(sms.SendSMS("07700 900123", "Hi"), sms.LastError);
        }
        var sent = Assert.Single(service.Sent);
        Assert.Equal(originator, sent.Originator);
        Assert.Equal(replyMethod, sent.ReplyMethod);
        Assert.Equal(replyData, sent.ReplyData);
    }

    [Fact]
    public void GetCreditsReturnsTheCreditsOrMinusOne()
    {
        // Returns the balance as a double, or -1 when the account check fails.
        using (var sms = Sms())
            Assert.Equal(10d, sms.GetCredits());
        using (var sms = Sms("wrong"))
            Assert.Equal(-1d, sms.GetCredits());
    }

    [Theory]
    [InlineData(eSMSOriginatorType.Text11Chars, "u", "p", "Clinic", "", "", true)]
    [InlineData(eSMSOriginatorType.Text11Chars, "u", "p", "", "", "", false)]
    [InlineData(eSMSOriginatorType.Text11Chars, "", "p", "Clinic", "", "", false)]
    [InlineData(eSMSOriginatorType.Text11Chars, "u", "", "Clinic", "", "", false)]
    [InlineData(eSMSOriginatorType.MobileNum, "u", "p", "Clinic", "", "", false)]
    [InlineData(eSMSOriginatorType.MobileNum, "u", "p", "", "07700900456", "", true)]
    [InlineData(eSMSOriginatorType.Email, "u", "p", "Clinic", "07700900456", "", false)]
    [InlineData(eSMSOriginatorType.Email, "u", "p", "", "", "desk@clinic.example", true)]
    [InlineData((eSMSOriginatorType)7, "u", "p", "Clinic", "07700900456", "desk@clinic.example", false)]
    public void IsConfiguredNeedsCredentialsAndTheOriginatorOfItsType(eSMSOriginatorType type, string user, string password, string text, string mobile, string email, bool expected)
    {
        // Needs a username, a password and the originator field that matches the type; the other
        // originator fields are ignored, and an undefined type gives false.
        using (var sms = new cTextAnywhereSMS { Username = user, Password = password, OriginatorType = type, OriginatorText = text, OriginatorMobile = mobile, OriginatorEmail = email })
            Assert.Equal(expected, sms.IsConfigured);
    }

    [Theory]
    [InlineData("(+44) 20 7946 0000", "33", "+442079460000")]
    [InlineData("07700 900123", "44", "+447700900123")]
    [InlineData("0612345678", "33", "+330612345678")]
    [InlineData("44+20", "44", "-1")]
    [InlineData("", "44", "-1")]
    public void FormatNumberGivesInternationalFormOrMinusOne(string number, string countryCode, string expected)
    {
        // Spaces and brackets are dropped and a "+" already in the number wins. A leading 0 is
        // dropped for code 44 but kept for 33, so "0612345678" becomes "+330612345678". A "+" that
        // is not at the start, or an empty number, gives "-1".
        Assert.Equal(expected, cSMSUtils.FormatNumber(number, countryCode));
    }

    [Theory]
    [InlineData("01632 960000", true, false)]
    [InlineData("+442079460000", true, false)]
    [InlineData("07700 900123", false, true)]
    [InlineData("+447700900123", false, true)]
    [InlineData("(020) 7946 0000", false, false)]
    [InlineData("+33612345678", false, false)]
    public void UKLandlineAndMobileAreToldByPrefix(string number, bool landline, bool mobile)
    {
        // Landlines begin 01 or 02, or +441 or +442, and mobiles begin 07 or +447. The bracketed
        // and non-UK forms are neither.
        Assert.Equal(landline, cSMSUtils.IsUKLandlineNumber(number));
        Assert.Equal(mobile, cSMSUtils.IsUKMobileNumber(number));
    }

    [Fact]
    public void CountryListsStartWithTheUKAndStayParallel()
    {
        // Filling twice gives the same count, so the lists are cleared first. They stay parallel,
        // start with the UK, and each name ends with "(+code)".
        var codes = new List<string> { "stale" };
        var names = new List<string>();
        cSMSUtils.PopulateCountryCodeLists(codes, names);
        int count = codes.Count;
        cSMSUtils.PopulateCountryCodeLists(codes, names);
        Assert.Equal(count, codes.Count);
        Assert.Equal(codes.Count, names.Count);
        Assert.Equal("44", codes[0]);
        Assert.Equal("United Kingdom (+44)", names[0]);
        for (int i = 0; i < codes.Count; i++)
            Assert.EndsWith("+" + codes[i] + ")", names[i]);

        IList countries = new ArrayList();
        // The country list starts with an empty entry, then the UK.
        cTextAnywhereSMS.PopulateCountryList(countries);
        Assert.Equal("", countries[0]);
        Assert.Equal("United Kingdom", countries[1]);
    }
}
