/*
 * Sends SMS messages, reads the remaining credit and opens partner accounts through two generated
 * web-service proxies: one for messaging and one for partner operations. Both proxies are created
 * in the constructor and released together by Dispose. Each service call gets back a text reply
 * with a numeric result code between hash marks. GetResultCode parses that code and GetResultText
 * turns it into a readable message kept in m_lastError, so the last call's outcome can be read
 * back after a false return. Only result code 1 counts as success; every other code, including 0,
 * makes the method report failure.
 */
using System;
using System.Net;
using System.Web;
using System.Xml.Serialization;

using ZenleVo;
using PelroVo.net.textapp.www;
using System.Collections;
using PelroVo.net.textapp2.www;

namespace PelroVo
{
    public class cTextAnywhereSMS : cSMSBase, IDisposable
    {
        /// <summary>
        /// Creates both proxies at once, so every method below can use either field without a null
        /// check; they stay owned by this instance until Dispose.
        /// </summary>
        public cTextAnywhereSMS()
        {
            m_SMS = new Service();
            m_partnerService = new ServicePartner();
        }

        /// <summary>
        /// Disposes both proxies, messaging first. No later call on this instance should reach the
        /// services.
        /// </summary>
        public virtual void Dispose()
        {
            m_SMS.Dispose();
            m_partnerService.Dispose();
        }

        /// <summary>
        /// Read or Write proxy settings. (Set this after setting the TextAnywhere access details.)
        /// <example>Proxy = new WebProxy("http://yourproxyaddress.co.uk/",true,null,new NetworkCredential("proxyusername","proxypassword"));</example>
        /// </summary>
        public IWebProxy WebProxy
        {
            // Only the messaging proxy is read back. The setter below keeps both proxies on the
            // same value, so the two normally agree, unless a proxy's setting is changed directly.
            get { return m_SMS.Proxy; }
            set
            {
                m_SMS.Proxy = value;
                m_partnerService.Proxy = value;
            }
        }

        /// <summary>
        /// Connect to the SMS provider to make sure the connection settings are correct. 
        /// Call <see cref="SetAccess"/> first to set up access details.
        /// </summary>
        public override bool TestService()
        {
            // Sends through the test method with fixed references, a sample body and reply method
            // 1, the same default that SendSMS uses. This exercises credentials and connectivity
            // without a real recipient.
            string result = m_SMS.TestSendSMS(true, m_username, m_password, "ClientRef", "MsgRef", "SMS Test", "+447700900123", "Test Message", 72/*3days*/, 2/*CharSetUTF8*/, 1, "", "");
            int code = GetResultCode(result);
            // m_lastError is overwritten on every outcome, so after success it holds the
            // "Transaction OK" text rather than staying empty.
            m_lastError = GetResultText(code);
            return (code == 1);
        }

        /// <summary>
        /// You must call <see cref="SetAccess"/> first to set up access details. 
        /// </summary>
        /// <param name="ToNumber">International mobile number without the +, or starting 07 for uk.</param>
        /// <param name="Msg">Can be up to 765 chars long (5x153). More than 70*3 characters is not recommended.</param>
        public override bool SendSMS(string ToNumber, string Msg, string ClientRef, string MsgRef)
        {
            // format phone number
            string destNumInIntFormat = FormatNumber(ToNumber);
            // FormatNumber in the base class signals an unusable number with the string "-1"; this
            // check stops the call before anything is sent to the service.
            if (destNumInIntFormat == "-1")
            {
                // The caller's original input is quoted in the message, not the formatted form, so
                // the user sees what they typed.
                m_lastError = "'" + ToNumber + "' is not a valid number";
                return false;
            }

            if (!CanTextLandlines)
            {
                // The landline block applies only when the configured country code is "44" and the
                // UK helper recognises the formatted number; for any other country the number is
                // sent even when CanTextLandlines is false.
                if (m_countryCode == "44" && cSMSUtils.IsUKLandlineNumber(destNumInIntFormat))
                {
                    m_lastError = "Service is not configured to send messages to landlines";
                    return false;
                }
                // please note there is no general method of testing a number is a landline in any international format 
            }

            // Send SMS

            int replyMethod = 1;//ReplyMethod_Disable
            // Defaults: reply method 1 with empty originator and reply data. These are sent
            // unchanged for any originator type not handled below.
            string originator = "";
            string replyData = "";
            switch (m_originatorType)
            {
                // Text originator: the stored sender text goes in the originator field and replies
                // are disabled.
                case eSMSOriginatorType.Text11Chars:
                    replyMethod = 1;
                    originator = m_originatorText;
                    break;
                // Mobile originator: reply method 4 with the stored mobile number as the visible
                // sender.
                case eSMSOriginatorType.MobileNum:
                    replyMethod = 4;
                    originator = m_originatorMobile;
                    break;
                // Email originator: reply method 2. The originator field stays empty, and the
                // email address travels as reply data instead.
                case eSMSOriginatorType.Email:
                    replyMethod = 2;
                    replyData = m_originatorEmail;
                    break;
            }

            // Validity of 72 hours and UTF-8 character set, the same as TestService; the final
            // empty argument is passed unchanged on both calls.
            string result = m_SMS.SendSMS(true, m_username, m_password, ClientRef, MsgRef, originator, destNumInIntFormat, Msg, 72/*3days*/, 2/*CharSetUTF8*/,
                                                        replyMethod, replyData, "");
            // The message text set here reflects the service's reply even on failure, e.g. code
            // 204 gives "#204: Insufficient credits".
            int code = GetResultCode(result);
            m_lastError = GetResultText(code);

            // Code 1 is the only success; a parse failure yields -1 and so returns false.
            return (code == 1);
        }

        /// <summary>
        /// Get the remaining credits
        /// </summary>
        /// <returns>Remaining available number of credits, negative number means error</returns>
        public override double GetCredits()
        {
            // Trim strips outer whitespace only, so the newline after the leading code stays in
            // place for the Remove below.
            string credits = m_SMS.GetCreditsLeft(true, m_username, m_password).Trim();
            // The first four characters are dropped without checking them, so the result code is
            // not inspected here. Example: "#0#\n150" becomes "150", which converts to 150.
            credits = credits.Remove(0, 4); //remove "#0#\n"
            // Stays -1 whenever conversion fails, which is the error signal named in the summary.
            double res = -1;
            try
            {
                res = System.Convert.ToDouble(credits);
            }
            catch (Exception) { }

            return res;
        }

        // "#0#\ntest No errors"
        private int GetResultCode(string res)
        {
            // For the sample reply above, the text between the hash marks is "0", which parses to
            // result code 0.
            string codeStr = cString.StrGetBetween(res, "#", "#");
            int code;
            try
            {
                // int.Parse throws on null, empty or non-numeric text; the catch turns every such
                // case into -1.
                code = int.Parse(codeStr);
            }
            catch (Exception)
            {
                // -1 matches no case in GetResultText, so it is reported as "Unknown result code:
                // '-1'".
                return -1;
            }

            return code;
        }

        private string GetResultText(int code)
        {
            // Each known code is rendered as "#<code>: <text>". Codes 203 and 901 share the same
            // wording but keep their own numbers in the prefix, so they can still be told apart.
            switch (code)
            {
                // Code 0 is listed with a success-sounding text, yet every caller here treats only
                // 1 as success.
                case 0:
                    return "#" + code + ": Authentication succeeded";
                case 1:
                    return "#" + code + ": Transaction OK";
                case 2:
                    return "#" + code + ": Transaction failure reason unknown";
                case 3:
                    return "#" + code + ": Transaction returns no result";
                case 4:
                    return "#" + code + ": Transaction returns too many results";
                case 5:
                    return "#" + code + ": Amount of transactions per second exceeded";
                case 6:
                    return "#" + code + ": Method in maintenance";
                case 200:
                    return "#" + code + ": Account not found";
                case 201:
                    return "#" + code + ": User not authorised";
                case 202:
                    return "#" + code + ": IP address not found";
                case 203:
                    return "#" + code + ": Account suspended";
                case 204:
                    return "#" + code + ": Insufficient credits";
                case 205:
                    return "#" + code + ": Credits threshold reached";
                case 301:
                    return "#" + code + ": External login missing";
                case 302:
                    return "#" + code + ": Password missing";
                case 303:
                    return "#" + code + ": Client billing reference missing";
                case 304:
                    return "#" + code + ": Client message reference missing";
                case 305:
                    return "#" + code + ": Originator missing";
                case 306:
                    return "#" + code + ": Destination missing";
                case 307:
                    return "#" + code + ": Body missing";
                case 308:
                    return "#" + code + ": Reply data missing";
                case 309:
                    return "#" + code + ": Inbound service number missing";
                case 310:
                    return "#" + code + ": Premium inbound service shortcode missing";
                case 311:
                    return "#" + code + ": Validity is missing";
                case 312:
                    return "#" + code + ": ID(s) missing";
                case 313:
                    return "#" + code + ": Character set missing";
                case 314:
                    return "#" + code + ": Reply method missing";
                case 315:
                    return "#" + code + ": RBID missing";
                case 316:
                    return "#" + code + ": Reseller code missing";
                case 317:
                    return "#" + code + ": Organisation missing";
                case 318:
                    return "#" + code + ": Country id missing";
                case 319:
                    return "#" + code + ": First name missing";
                case 320:
                    return "#" + code + ": Last name missing";
                case 321:
                    return "#" + code + ": Email missing";
                case 322:
                    return "#" + code + ": New password missing";
                case 323:
                    return "#" + code + ": Primary application missing";
                case 324:
                    return "#" + code + ": External login to update missing";
                case 325:
                    return "#" + code + ": User type missing";
                case 326:
                    return "#" + code + ": User missing";
                case 327:
                    return "#" + code + ": Contact missing";
                case 328:
                    return "#" + code + ": Address1, Town or Postcode missing";
                case 329:
                    return "#" + code + ": Mobile phone number missing";
                case 330:
                    return "#" + code + ": Client billing reference too long";
                case 331:
                    return "#" + code + ": Client message reference too long";
                case 332:
                    return "#" + code + ": Originator too long";
                case 333:
                    return "#" + code + ": Too many destinations";
                case 334:
                    return "#" + code + ": Body too long";
                case 335:
                    return "#" + code + ": Inbound service number too long";
                case 336:
                    return "#" + code + ": Inbound service keyword too long";
                case 337:
                    return "#" + code + ": Reseller code too long";
                case 338:
                    return "#" + code + ": Organisation too long";
                case 339:
                    return "#" + code + ": First name too long";
                case 340:
                    return "#" + code + ": Last name too long";
                case 341:
                    return "#" + code + ": Email too long";
                case 342:
                    return "#" + code + ": Password too long";
                case 343:
                    return "#" + code + ": New password too long";
                case 344:
                    return "#" + code + ": Address1 too long";
                case 345:
                    return "#" + code + ": Town too long";
                case 346:
                    return "#" + code + ": Postcode too long";
                case 360:
                    return "#" + code + ": Originator in wrong format";
                case 361:
                    return "#" + code + ": Destination in wrong format";
                case 362:
                    return "#" + code + ": Validity out of range";
                case 363:
                    return "#" + code + ": Character set not found";
                case 364:
                    return "#" + code + ": Reply method not found";
                case 365:
                    return "#" + code + ": Method not found";
                case 366:
                    return "#" + code + ": Return CSV String not found";
                case 367:
                    return "#" + code + ": Country id not found";
                case 368:
                    return "#" + code + ": Reseller code not found";
                case 369:
                    return "#" + code + ": Primary application not found";
                case 370:
                    return "#" + code + ": Character set doesn't match body";
                case 371:
                    return "#" + code + ": Email address already in use";
                case 372:
                    return "#" + code + ": Email in wrong format";
                case 373:
                    return "#" + code + ": External login to use doesn't belong to reseller";
                case 374:
                    return "#" + code + ": There must be at least one owner per account";
                case 375:
                    return "#" + code + ": The mobile phone number could not be formatted";
                case 376:
                    return "#" + code + ": The land line phone number could not be formatted";
                case 377:
                    return "#" + code + ": The password must be different to existing one";
                case 380:
                    return "#" + code + ": Receive news not found";
                case 381:
                    return "#" + code + ": Receive billing email not found";
                case 382:
                    return "#" + code + ": Receive alert email not found";
                case 383:
                    return "#" + code + ": Receive alert sms not found";
                case 384:
                    return "#" + code + ": User type not found";
                case 399:
                    return "#" + code + ": Unknown error in processing the parameters";
                case 900:
                    return "#" + code + ": White label credits threshold reached";
                case 901:
                    return "#" + code + ": Account suspended";
                // Any unlisted code, including the -1 from a failed parse, falls here and the
                // message has no leading "#".
                default:
                    return "Unknown result code: '" + code + "'";
            }
        }

        /// <summary>
        /// Set up a partner account
        /// </summary>
        /// <param name="NewAccountCode">New Account Code (output, store this)</param>
        public bool CreateAccount(string Company, string Address1, string Address2, string Town, string County, string Postcode,
                                  int CountryID, string Firstname, string Lastname, string MobileNum, string Email, string Password,
                                  out string NewAccountCode)
        {
            // An out parameter must be assigned on every path, so it starts empty and stays empty
            // unless the service returns code 1.
            NewAccountCode = "";

            // The first three credentials are decrypted from fixed strings on each call rather
            // than taken from the access details set on this instance. The arguments are
            // positional and must match the proxy's order: Email and Password come before
            // MobileNum here, unlike this method's own parameter order.
            string result = m_partnerService.CreateAccount(true, cEncrypt.DESDecryptString("PFLCV1IMEA0CAQAIGD8I0PN8D"),
                  cEncrypt.DESDecryptString("PCRFVCQPUQ0PNP"), cEncrypt.DESDecryptString("TQFQTFVN"), Company, Address1, Address2,
                  Town, County, Postcode, System.Math.Max(1, CountryID), Firstname, Lastname, Email, Password,
                  MobileNum, "", "", "", "",
                  false, "");
     
            // CountryID of 0 or any negative number was sent as 1 by the Max above. The reply is
            // then parsed the same way as the messaging calls.
            int code = GetResultCode(result);
            m_lastError = GetResultText(code);

            if (code == 1)
            {
                // The new account code is the text StrGetBetween returns between the first two
                // newlines of the reply. It is read only on success, so a failed call leaves
                // NewAccountCode empty.
                NewAccountCode = cString.StrGetBetween(result, "\n", "\n");
            }

            // On failure the reason is left in m_lastError, set just above.
            return (code == 1);
        }

        /// <summary>
        /// Get a URL of this form for partner funded account top up
        /// https://textanywhere.textapp.net/web/AppsAccountAdmin/PartnerToolkitvalidate.aspx?key=&lt;payment key&gt;
        /// </summary>
        /// <returns>"ERROR " followed by the error text if there was an error</returns>
        public new string GetPaymentURL()
        {
            // The last argument is decrypted from a fixed string on each call; the username and
            // password come from the stored access details.
            string result = m_partnerService.RequestPaymentKey(true, m_username, m_password, cEncrypt.DESDecryptString("TAVK"));
            int code = GetResultCode(result);
            m_lastError = GetResultText(code);

            if (code == 1)
            {
                // The payment key is the text between the first two newlines of the reply, taken
                // the same way as the account code in CreateAccount.
                string key = cString.StrGetBetween(result, "\n", "\n");
                // The key is appended as it stands, without URL encoding.
                string urlRes = "https://textanywhere.textapp.net/web/AppsAccountAdmin/PartnerToolkitvalidate.aspx?key=" + key;
                return urlRes;
            }

            // Failure is returned in-band rather than as null, so callers must test for the "ERROR
            // " prefix before using the result as a URL.
            return "ERROR " + m_lastError;
        }
        
        /// <summary>
        /// Get a list of country names listed by TextAnywhere
        /// </summary>
        public static void PopulateCountryList(IList lst)
        {
            // The empty first entry occupies index 0, so "United Kingdom" lands at index 1.
            lst.Add("");
            // These first five entries are placed ahead of the alphabetical run that starts with
            // Afghanistan.
            lst.Add("United Kingdom");
            lst.Add("France");
            lst.Add("Germany");
            lst.Add("Switzerland");
            lst.Add("North America");
            lst.Add("Afghanistan");
            lst.Add("Albania");
            lst.Add("Algeria");
            lst.Add("American Samoa");
            lst.Add("Andorra");
            lst.Add("Angola");
            lst.Add("Anguilla");
            lst.Add("Antigua and Barbuda");
            lst.Add("Argentina");
            lst.Add("Armenia");
            lst.Add("Aruba");
            lst.Add("Australia");
            lst.Add("Austria");
            lst.Add("Azerbaijan");
            lst.Add("Bahamas");
            lst.Add("Bahrain");
            lst.Add("Bangladesh");
            lst.Add("Barbados");
            lst.Add("Belarus");
            lst.Add("Belgium");
            lst.Add("Belize");
            lst.Add("Benin");
            lst.Add("Bermuda");
            lst.Add("Bhutan");
            lst.Add("Bolivia");
            lst.Add("Bosnia and Herzegowina");
            lst.Add("Botswana");
            lst.Add("Brazil");
            lst.Add("Brunei Darussalam");
            lst.Add("Bulgaria");
            lst.Add("Burkina Faso");
            lst.Add("Burundi");
            lst.Add("Cambodia");
            lst.Add("Cameroon");
            lst.Add("Cape Verde");
            lst.Add("Cayman Islands");
            lst.Add("Central African Republic");
            lst.Add("Chad");
            lst.Add("Chile");
            lst.Add("China");
            lst.Add("Colombia");
            lst.Add("Comoros");
            lst.Add("Congo");
            lst.Add("Congo Democratic Republic");
            lst.Add("Cook Islands");
            lst.Add("Costa Rica");
            lst.Add("Ivory coast");
            lst.Add("Croatia");
            lst.Add("Cuba");
            lst.Add("Cyprus");
            lst.Add("Czech Republic");
            lst.Add("Denmark");
            lst.Add("Djibouti");
            lst.Add("Dominica");
            lst.Add("Dominican Republic");
            lst.Add("Ecuador");
            lst.Add("Egypt");
            lst.Add("El Salvador");
            lst.Add("Equatorial Guinea");
            lst.Add("Eritrea");
            lst.Add("Estonia");
            lst.Add("Ethiopia");
            lst.Add("Macedonia");
            lst.Add("Falkland Islands");
            lst.Add("Faroe Islands");
            lst.Add("Fiji");
            lst.Add("Finland");
            lst.Add("French Guiana");
            lst.Add("French Polynesia");
            lst.Add("Gabon");
            lst.Add("Gambia");
            lst.Add("Georgia");
            lst.Add("Ghana");
            lst.Add("Gibraltar");
            lst.Add("Greece");
            lst.Add("Greenland");
            lst.Add("Grenada");
            lst.Add("Guadeloupe");
            lst.Add("Guam");
            lst.Add("Guatemala");
            lst.Add("Guinea");
            lst.Add("Guinea-Bissau");
            lst.Add("Guyana");
            lst.Add("Haiti");
            lst.Add("Honduras");
            lst.Add("Hong Kong");
            lst.Add("Hungary");
            lst.Add("Iceland");
            lst.Add("India");
            lst.Add("Indonesia");
            lst.Add("Iran");
            lst.Add("Iraq");
            lst.Add("Ireland");
            lst.Add("Israel");
            lst.Add("Italy");
            lst.Add("Jamaica");
            lst.Add("Japan");
            lst.Add("Jordan");
            lst.Add("Kazakhstan");
            lst.Add("Kenya");
            lst.Add("Kiribati");
            lst.Add("North Korea");
            lst.Add("Korea Republic");
            lst.Add("Kuwait");
            lst.Add("Kyrgyzstan");
            lst.Add("Latvia");
            lst.Add("Lebanon");
            lst.Add("Lesotho");
            lst.Add("Liberia");
            lst.Add("Liechtenstein");
            lst.Add("Lithuania");
            lst.Add("Luxembourg");
            lst.Add("Macau");
            lst.Add("Madagascar");
            lst.Add("Malawi");
            lst.Add("Malaysia");
            lst.Add("Maldives");
            lst.Add("Mali");
            lst.Add("Malta");
            lst.Add("Marshall Islands");
            lst.Add("Martinique");
            lst.Add("Mauritania");
            lst.Add("Mauritius");
            lst.Add("Mayotte");
            lst.Add("Mexico");
            lst.Add("Micronesia");
            lst.Add("Moldova");
            lst.Add("Monaco");
            lst.Add("Mongolia");
            lst.Add("Montserrat");
            lst.Add("Morocco");
            lst.Add("Mozambique");
            lst.Add("Myanmar");
            lst.Add("Namibia");
            lst.Add("Nauru");
            lst.Add("Nepal");
            lst.Add("Netherlands");
            lst.Add("Netherlands Antilles");
            lst.Add("New Caledonia");
            lst.Add("New Zealand");
            lst.Add("Nicaragua");
            lst.Add("Niger");
            lst.Add("Nigeria");
            lst.Add("Niue");
            lst.Add("Norfolk Island");
            lst.Add("Northern Mariana Islands");
            lst.Add("Norway");
            lst.Add("Oman");
            lst.Add("Pakistan");
            lst.Add("Palau");
            lst.Add("Panama");
            lst.Add("Papua New Guinea");
            lst.Add("Paraguay");
            lst.Add("Peru");
            lst.Add("Philippines");
            lst.Add("Poland");
            lst.Add("Portugal");
            lst.Add("Puerto Rico");
            lst.Add("Qatar");
            lst.Add("Reunion");
            lst.Add("Romania");
            lst.Add("Russian Federation");
            lst.Add("Rwanda");
            lst.Add("Samoa");
            lst.Add("San Marino");
            lst.Add("Sao Tome and Principe");
            lst.Add("Saudi Arabia");
            lst.Add("Senegal");
            lst.Add("Seychelles");
            lst.Add("Sierra Leone");
            lst.Add("Singapore");
            lst.Add("Slovakia");
            lst.Add("Slovenia");
            lst.Add("Solomon Islands");
            lst.Add("South Africa");
            lst.Add("Spain");
            lst.Add("Sri Lanka");
            lst.Add("St. Helena");
            lst.Add("St. Pierre And Miquelon");
            lst.Add("St. Vincent and Grenadines");
            lst.Add("Sudan");
            lst.Add("Suriname");
            lst.Add("Swaziland");
            lst.Add("Sweden");
            lst.Add("Syrian Arab Republic");
            lst.Add("Taiwan");
            lst.Add("Tajikistan");
            lst.Add("Tanzania");
            lst.Add("Thailand");
            lst.Add("Togo");
            lst.Add("Tonga");
            lst.Add("Trinidad and Tobago");
            lst.Add("Tunisia");
            lst.Add("Turkey");
            lst.Add("Turkmenistan");
            lst.Add("Turks and Caicos Islands");
            lst.Add("Tuvalu");
            lst.Add("Uganda");
            lst.Add("Ukraine");
            lst.Add("United Arab Emirates");
            lst.Add("Uruguay");
            lst.Add("Uzbekistan");
            lst.Add("Vanuatu");
            lst.Add("Venezuela");
            lst.Add("Vietnam");
            lst.Add("Virgin Islands (British)");
            lst.Add("Virgin Islands (U.S.)");
            lst.Add("Wallis and Futuna Islands");
            lst.Add("Yemen");
            // From here on entries are not alphabetical. Each name's index comes from call order,
            // so reordering or inserting a line shifts the index of every name after it.
            lst.Add("Serbia");
            lst.Add("Zambia");
            lst.Add("Zimbabwe");
            lst.Add("Libya");
            lst.Add("Kosovo");
            lst.Add("Laos");
            lst.Add("Montenegro");
            lst.Add("Palestinian territories");
            lst.Add("St. Kitts and Nevis");
            lst.Add("St. Lucia");
            lst.Add("St. Vincent and the Grenadines");
            lst.Add("Vatican City State");
        }

        /// <summary>
        /// Messaging proxy used by TestService, SendSMS and GetCredits. Its Proxy setting is the
        /// one the WebProxy getter reports.
        /// </summary>
        private Service m_SMS;
        /// <summary>
        /// Partner proxy used only by CreateAccount and GetPaymentURL. It receives the same proxy
        /// setting as the messaging proxy.
        /// </summary>
        private ServicePartner m_partnerService;
    }
}
