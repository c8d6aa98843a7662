/*
 * Turns free-typed phone number text into an international string that starts with '+', tells UK
 * landline and mobile numbers apart by their leading digits, and fills two parallel lists of
 * dialling codes and display labels. The class holds no fields, so its methods share no state and
 * can be called in any order. FormatNumber takes a country code in the same digits-only form that
 * PopulateCountryCodeLists puts in its code list, and its output for UK input ("+441…", "+442…",
 * "+447…") matches the prefixes the two UK checks look for. The code list and label list are
 * filled pair by pair, so the code at index i belongs to the label at index i.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PelroVo
{
    /// <summary>
    /// Stateless helper class: every member is static and there are no fields, so nothing carries
    /// over between calls.
    /// </summary>
    public static class cSMSUtils
    {
        /// <summary>
        /// Decides by prefix alone, so the text must already be stripped of spaces and brackets, in
        /// either national form ("01…", "02…") or the international form FormatNumber produces
        /// ("+441…", "+442…"); a null argument throws NullReferenceException from StartsWith.
        /// </summary>
        public static bool IsUKLandlineNumber(string Num)
        {
            // The "+441" and "+442" checks cover the same numbers once the trunk zero is gone:
            // FormatNumber("0161 496 0000", "44") gives "+441614960000", which matches "+441", and
            // "02079460000" matches "02". Text starting with a space, "0044" or "03" returns
            // false.
            if (Num.StartsWith("01") || Num.StartsWith("02") || Num.StartsWith("+441") || Num.StartsWith("+442"))
                return true;
            else
                return false;
        }


        /// <summary>
        /// Same prefix-only rule as the landline check, for "07" and "+447". No string can pass
        /// both checks, because the character after "0" or "+44" differs (1 or 2 here, 7 there),
        /// but many strings pass neither.
        /// </summary>
        public static bool IsUKMobileNumber(string Num)
        {
            // Example: FormatNumber("07700 900123", "44") yields "+447700900123", which matches
            // "+447"; the raw "07700900123" matches "07".
            if (Num.StartsWith("07") || Num.StartsWith("+447"))
                return true;
            else
                return false;
        }


        #region Retrieving Mobile and landline from Number Text
        /// <summary>
        /// Returns the cleaned number, or the string "-1" when the input cannot be used, so callers
        /// must test for "-1" rather than catch an exception. CountryCode is inserted exactly as
        /// given and is not checked against the country list; a null Num throws when the loop reads
        /// it.
        /// </summary>
        public static string FormatNumber(string Num, string CountryCode)
        {
            StringBuilder sb = new StringBuilder();

            // Keeps only digits and '+', so spaces, dashes, dots, brackets and letters vanish:
            // "(020) 7946-0000" becomes "02079460000". Char.IsDigit also accepts Unicode decimal
            // digits outside 0-9, and these are kept as they are.
            foreach(char c in Num)
            {
                if (Char.IsDigit(c) || c == '+')
                    sb.Append(c);
            }

            Num = sb.ToString();
            // Input with no digits and no '+', such as "" or "n/a", is rejected here. A lone "+"
            // is not empty, has its only '+' at index 0 and already starts with '+', so it comes
            // back as "+".
            if(Num == "")
            {
                return "-1";
            }
            //if '+' is not specified at the beginning then one is added
            if (Num.LastIndexOf('+') > 0)
            {
                // LastIndexOf finds the last '+'. Any position above 0 means a '+' follows a digit,
                // as in "44+20..." or "+44+20...", and the number is rejected.
                return "-1";
            }

            // A number that already starts with '+' is returned as cleaned, and CountryCode is
            // ignored: FormatNumber("+33 1 23 45 67 89", "44") gives "+33123456789".
            if (!Num.StartsWith("+"))
            {
                // Only for code "44" is one leading zero dropped: "02079460000" becomes
                // "2079460000" and then "+442079460000". For every other code the zero stays, so
                // FormatNumber("0612345678", "33") gives "+330612345678".
                if (CountryCode == "44" && Num.StartsWith("0"))
                    Num = Num.Remove(0, 1);
                // String concatenation treats a null CountryCode as empty, so a null or "" code
                // yields just "+" followed by the digits. Four-digit codes from the list are
                // joined the same way: "1264" with "4970000" gives "+12644970000".
                Num = "+" + CountryCode + Num;
            }

            // At this point the string has exactly one '+', at index 0, followed by digits only.
            return Num;
        }
        #endregion


        #region Country Codes and Countries
        /// <summary>
        /// This method populates list of country codes and Countries. This is static data that can be populated
        /// at the time of application loading and can be cached.
        /// </summary>
        /// <param name="lstCodes">pramter to be populated with Country codes</param>
        /// <param name="lstCountries">Parameter to be populated with Country names</param>
        public static void PopulateCountryCodeLists(List<String> lstCodes, List<string> lstCountries)
        {
            // Both lists are cleared before filling, so calling this again, for example on reload,
            // does not add a second copy of every entry; the caller's list objects are filled in
            // place, and a null list throws here.
            lstCodes.Clear();
            lstCountries.Clear();
            
            // Each Add to lstCodes is followed at once by the matching Add to lstCountries, and
            // both lists grow in step; any pair inserted or removed must keep this order, or every
            // later label will point at the wrong code. The first six pairs come before the
            // alphabetical run, so they appear first in a list bound to these labels.
            lstCodes.Add("44");
            lstCountries.Add("United Kingdom (+44)");

            lstCodes.Add("33");
            lstCountries.Add("France (+33)");

            lstCodes.Add("49");
            lstCountries.Add("Germany (+49)");

            lstCodes.Add("31");
            lstCountries.Add("Netherlands (+31)");

            // Code "1" is one entry for the US and Canada, while Caribbean entries further down
            // use four-digit codes that also begin with "1", such as "1264"; FormatNumber treats
            // both kinds alike and simply prefixes them.
            lstCodes.Add("1");
            lstCountries.Add("North America (US and Canada +1)");

            lstCodes.Add("34");
            lstCountries.Add("Spain (+34)");

            lstCodes.Add("93");
            lstCountries.Add("Afghanistan (+93)");

            lstCodes.Add("355");
            lstCountries.Add("Albania (+355)");

            lstCodes.Add("213");
            lstCountries.Add("Algeria (+213)");

            lstCodes.Add("684");
            lstCountries.Add("American Samoa (+684)");

            lstCodes.Add("376");
            lstCountries.Add("Andorra (+376)");

            lstCodes.Add("244");
            lstCountries.Add("Angola (+244)");

            lstCodes.Add("1264");
            lstCountries.Add("Anguilla (+1264)");

            lstCodes.Add("1268");
            lstCountries.Add("Antigua and Barbuda (+1268)");

            lstCodes.Add("54");
            lstCountries.Add("Argentina (+54)");

            lstCodes.Add("374");
            lstCountries.Add("Armenia (+374)");

            lstCodes.Add("297");
            lstCountries.Add("Aruba (+297)");

            lstCodes.Add("61");
            lstCountries.Add("Australia (+61)");

            lstCodes.Add("43");
            lstCountries.Add("Austria (+43)");

            lstCodes.Add("994");
            lstCountries.Add("Azerbaijan (+994)");

            // "242" is used here for Bahamas and again for Congo, so lstCodes.IndexOf("242") finds
            // this entry; to learn which country was picked, use the selected index, not the code.
            lstCodes.Add("242");
            lstCountries.Add("Bahamas (+242)");

            lstCodes.Add("973");
            lstCountries.Add("Bahrain (+973)");

            lstCodes.Add("880");
            lstCountries.Add("Bangladesh (+880)");

            lstCodes.Add("1246");
            lstCountries.Add("Barbados (+1246)");

            lstCodes.Add("375");
            lstCountries.Add("Belarus (+375)");

            lstCodes.Add("32");
            lstCountries.Add("Belgium (+32)");

            lstCodes.Add("501");
            lstCountries.Add("Belize (+501)");

            lstCodes.Add("229");
            lstCountries.Add("Benin (+229)");

            lstCodes.Add("1441");
            lstCountries.Add("Bermuda (+1441)");

            lstCodes.Add("975");
            lstCountries.Add("Bhutan (+975)");

            lstCodes.Add("591");
            lstCountries.Add("Bolivia (+591)");

            lstCodes.Add("387");
            lstCountries.Add("Bosnia and Herzegowina (+387)");

            lstCodes.Add("267");
            lstCountries.Add("Botswana (+267)");

            lstCodes.Add("55");
            lstCountries.Add("Brazil (+55)");

            lstCodes.Add("673");
            lstCountries.Add("Brunei Darussalam (+673)");

            lstCodes.Add("359");
            lstCountries.Add("Bulgaria (+359)");

            lstCodes.Add("226");
            lstCountries.Add("Burkina Faso (+226)");

            lstCodes.Add("257");
            lstCountries.Add("Burundi (+257)");

            lstCodes.Add("855");
            lstCountries.Add("Cambodia (+855)");

            lstCodes.Add("237");
            lstCountries.Add("Cameroon (+237)");

            lstCodes.Add("238");
            lstCountries.Add("Cape Verde (+238)");

            lstCodes.Add("1345");
            lstCountries.Add("Cayman Islands (+1345)");

            lstCodes.Add("236");
            lstCountries.Add("Central African Republic (+236)");

            lstCodes.Add("235");
            lstCountries.Add("Chad (+235)");

            lstCodes.Add("56");
            lstCountries.Add("Chile (+56)");

            lstCodes.Add("86");
            lstCountries.Add("China (+86)");

            lstCodes.Add("57");
            lstCountries.Add("Colombia (+57)");

            lstCodes.Add("269");
            lstCountries.Add("Comoros (+269)");

            // Shares "242" with the Bahamas entry above; a lookup by code never reaches this
            // label.
            lstCodes.Add("242");
            lstCountries.Add("Congo (+242)");

            lstCodes.Add("243");
            lstCountries.Add("Congo Democratic Republic (+243)");

            lstCodes.Add("682");
            lstCountries.Add("Cook Islands (+682)");

            lstCodes.Add("506");
            lstCountries.Add("Costa Rica (+506)");

            lstCodes.Add("225");
            lstCountries.Add("Ivory coast (+225)");

            lstCodes.Add("385");
            lstCountries.Add("Croatia (+385)");

            lstCodes.Add("53");
            lstCountries.Add("Cuba (+53)");

            lstCodes.Add("357");
            lstCountries.Add("Cyprus (+357)");

            lstCodes.Add("420");
            lstCountries.Add("Czech Republic (+420)");

            lstCodes.Add("45");
            lstCountries.Add("Denmark (+45)");

            lstCodes.Add("253");
            lstCountries.Add("Djibouti (+253)");

            lstCodes.Add("1767");
            lstCountries.Add("Dominica (+1767)");

            lstCodes.Add("1809");
            lstCountries.Add("Dominican Republic (+1809)");

            lstCodes.Add("593");
            lstCountries.Add("Ecuador (+593)");

            lstCodes.Add("20");
            lstCountries.Add("Egypt (+20)");

            lstCodes.Add("503");
            lstCountries.Add("El Salvador (+503)");

            lstCodes.Add("240");
            lstCountries.Add("Equatorial Guinea (+240)");

            lstCodes.Add("291");
            lstCountries.Add("Eritrea (+291)");

            lstCodes.Add("372");
            lstCountries.Add("Estonia (+372)");

            lstCodes.Add("251");
            lstCountries.Add("Ethiopia (+251)");

            lstCodes.Add("389");
            lstCountries.Add("F.Y.R Macedonia (+389)");

            lstCodes.Add("500");
            lstCountries.Add("Falkland Islands (+500)");

            lstCodes.Add("298");
            lstCountries.Add("Faroe Islands (+298)");

            lstCodes.Add("679");
            lstCountries.Add("Fiji (+679)");

            lstCodes.Add("358");
            lstCountries.Add("Finland (+358)");

            lstCodes.Add("594");
            lstCountries.Add("French Guiana (+594)");

            lstCodes.Add("689");
            lstCountries.Add("French Polynesia (+689)");

            lstCodes.Add("241");
            lstCountries.Add("Gabon (+241)");

            lstCodes.Add("220");
            lstCountries.Add("Gambia (+220)");

            lstCodes.Add("995");
            lstCountries.Add("Georgia (+995)");

            lstCodes.Add("233");
            lstCountries.Add("Ghana (+233)");

            lstCodes.Add("350");
            lstCountries.Add("Gibraltar (+350)");

            lstCodes.Add("30");
            lstCountries.Add("Greece (+30)");
            
            lstCodes.Add("299");
            lstCountries.Add("Greenland (+299)");

            lstCodes.Add("1473");
            lstCountries.Add("Grenada (+1473)");

            lstCodes.Add("590");
            lstCountries.Add("Guadeloupe (+590)");

            lstCodes.Add("671");
            lstCountries.Add("Guam (+671)");

            lstCodes.Add("502");
            lstCountries.Add("Guatemala (+502)");

            lstCodes.Add("224");
            lstCountries.Add("Guinea (+224)");

            lstCodes.Add("245");
            lstCountries.Add("Guinea-Bissau (+245)");

            lstCodes.Add("592");
            lstCountries.Add("Guyana (+592)");

            lstCodes.Add("509");
            lstCountries.Add("Haiti (+509)");

            lstCodes.Add("504");
            lstCountries.Add("Honduras (+504)");

            lstCodes.Add("852");
            lstCountries.Add("Hong Kong (+852)");

            lstCodes.Add("36");
            lstCountries.Add("Hungary (+36)");

            lstCodes.Add("354");
            lstCountries.Add("Iceland (+354)");

            lstCodes.Add("91");
            lstCountries.Add("India (+91)");

            lstCodes.Add("62");
            lstCountries.Add("Indonesia (+62)");

            lstCodes.Add("98");
            lstCountries.Add("Iran  Islamic Republic of (+98)");

            lstCodes.Add("964");
            lstCountries.Add("Iraq (+964)");

            lstCodes.Add("353");
            lstCountries.Add("Ireland (+353)");

            lstCodes.Add("972");
            lstCountries.Add("Israel (+972)");

            lstCodes.Add("39");
            lstCountries.Add("Italy (+39)");

            lstCodes.Add("1876");
            lstCountries.Add("Jamaica (+1876)");

            lstCodes.Add("81");
            lstCountries.Add("Japan (+81)");

            lstCodes.Add("962");
            lstCountries.Add("Jordan (+962)");

            // "7" appears five times in this list (Kazakhstan, Kyrgyzstan, Russian Federation,
            // Tajikistan, Uzbekistan). Every one of them gives the same FormatNumber result, and a
            // search by code finds only this first one.
            lstCodes.Add("7");
            lstCountries.Add("Kazakhstan (+7)");

            lstCodes.Add("254");
            lstCountries.Add("Kenya (+254)");

            lstCodes.Add("686");
            lstCountries.Add("Kiribati (+686)");

            lstCodes.Add("850");
            lstCountries.Add("Korea People's Republic (+850)");

            lstCodes.Add("82");
            lstCountries.Add("Korea  Republic (+82)");

            lstCodes.Add("965");
            lstCountries.Add("Kuwait (+965)");

            lstCodes.Add("7");
            lstCountries.Add("Kyrgyzstan (+7)");

            lstCodes.Add("371");
            lstCountries.Add("Latvia (+371)");

            lstCodes.Add("961");
            lstCountries.Add("Lebanon (+961)");

            lstCodes.Add("266");
            lstCountries.Add("Lesotho (+266)");

            lstCodes.Add("231");
            lstCountries.Add("Liberia (+231)");

            lstCodes.Add("218");
            lstCountries.Add("Libya (+218)");

            lstCodes.Add("423");
            lstCountries.Add("Liechtenstein (+423)");

            lstCodes.Add("370");
            lstCountries.Add("Lithuania (+370)");

            lstCodes.Add("352");
            lstCountries.Add("Luxembourg (+352)");

            lstCodes.Add("853");
            lstCountries.Add("Macau (+853)");

            lstCodes.Add("261");
            lstCountries.Add("Madagascar (+261)");

            lstCodes.Add("265");
            lstCountries.Add("Malawi (+265)");

            lstCodes.Add("60");
            lstCountries.Add("Malaysia (+60)");

            lstCodes.Add("960");
            lstCountries.Add("Maldives (+960)");

            lstCodes.Add("223");
            lstCountries.Add("Mali (+223)");

            lstCodes.Add("356");
            lstCountries.Add("Malta (+356)");

            lstCodes.Add("692");
            lstCountries.Add("Marshall Islands (+692)");

            lstCodes.Add("596");
            lstCountries.Add("Martinique (+596)");

            lstCodes.Add("222");
            lstCountries.Add("Mauritania (+222)");

            lstCodes.Add("230");
            lstCountries.Add("Mauritius (+230)");

            // Shares "269" with the Comoros entry, so IndexOf("269") returns the Comoros index.
            lstCodes.Add("269");
            lstCountries.Add("Mayotte (+269)");

            lstCodes.Add("52");
            lstCountries.Add("Mexico (+52)");

            lstCodes.Add("691");
            lstCountries.Add("Micronesia (+691)");

            lstCodes.Add("373");
            lstCountries.Add("Moldova (+373)");

            lstCodes.Add("377");
            lstCountries.Add("Monaco (+377)");

            lstCodes.Add("976");
            lstCountries.Add("Mongolia (+976)");

            lstCodes.Add("1664");
            lstCountries.Add("Montserrat (+1664)");

            lstCodes.Add("212");
            lstCountries.Add("Morocco (+212)");

            lstCodes.Add("258");
            lstCountries.Add("Mozambique (+258)");

            lstCodes.Add("95");
            lstCountries.Add("Myanmar (+95)");

            lstCodes.Add("264");
            lstCountries.Add("Namibia (+264)");

            lstCodes.Add("674");
            lstCountries.Add("Nauru (+674)");

            lstCodes.Add("977");
            lstCountries.Add("Nepal (+977)");

            // Netherlands is added a second time in its alphabetical place, as a pair identical to
            // the one near the top, so both lists hold it twice and IndexOf("31") returns the
            // earlier index.
            lstCodes.Add("31");
            lstCountries.Add("Netherlands (+31)");

            lstCodes.Add("599");
            lstCountries.Add("Netherlands Antilles (+599)");

            lstCodes.Add("687");
            lstCountries.Add("New Caledonia (+687)");

            lstCodes.Add("64");
            lstCountries.Add("New Zealand (+64)");

            lstCodes.Add("505");
            lstCountries.Add("Nicaragua (+505)");

            lstCodes.Add("227");
            lstCountries.Add("Niger (+227)");

            lstCodes.Add("234");
            lstCountries.Add("Nigeria (+234)");

            lstCodes.Add("683");
            lstCountries.Add("Niue (+683)");

            // Four-digit codes are stored as one string like any other, so "6723" is prefixed
            // whole, giving "+6723" followed by the local digits.
            lstCodes.Add("6723");
            lstCountries.Add("Norfolk Island (+6723)");

            lstCodes.Add("670");
            lstCountries.Add("Northern Mariana Islands (+670)");

            lstCodes.Add("47");
            lstCountries.Add("Norway (+47)");

            lstCodes.Add("968");
            lstCountries.Add("Oman (+968)");

            lstCodes.Add("92");
            lstCountries.Add("Pakistan (+92)");

            lstCodes.Add("680");
            lstCountries.Add("Palau (+680)");

            lstCodes.Add("507");
            lstCountries.Add("Panama (+507)");

            lstCodes.Add("675");
            lstCountries.Add("Papua New Guinea (+675)");

            lstCodes.Add("595");
            lstCountries.Add("Paraguay (+595)");

            lstCodes.Add("51");
            lstCountries.Add("Peru (+51)");

            lstCodes.Add("63");
            lstCountries.Add("Philippines (+63)");

            lstCodes.Add("48");
            lstCountries.Add("Poland (+48)");

            lstCodes.Add("351");
            lstCountries.Add("Portugal (+351)");

            lstCodes.Add("1787");
            lstCountries.Add("Puerto Rico (+1787)");

            lstCodes.Add("974");
            lstCountries.Add("Qatar (+974)");

            lstCodes.Add("262");
            lstCountries.Add("Reunion (+262)");

            lstCodes.Add("40");
            lstCountries.Add("Romania (+40)");

            lstCodes.Add("7");
            lstCountries.Add("Russian Federation (+7)");

            lstCodes.Add("250");
            lstCountries.Add("Rwanda (+250)");

            lstCodes.Add("1869");
            lstCountries.Add("Saint Kitts and Nevis (+1869)");

            lstCodes.Add("1758");
            lstCountries.Add("Saint Lucia (+1758)");

            lstCodes.Add("685");
            lstCountries.Add("Samoa (+685)");

            lstCodes.Add("378");
            lstCountries.Add("San Marino (+378)");

            lstCodes.Add("239");
            lstCountries.Add("Sao Tome and Principe (+239)");

            lstCodes.Add("966");
            lstCountries.Add("Saudi Arabia (+966)");

            lstCodes.Add("221");
            lstCountries.Add("Senegal (+221)");

            lstCodes.Add("248");
            lstCountries.Add("Seychelles (+248)");

            lstCodes.Add("232");
            lstCountries.Add("Sierra Leone (+232)");

            lstCodes.Add("65");
            lstCountries.Add("Singapore (+65)");

            lstCodes.Add("421");
            lstCountries.Add("Slovakia (+421)");

            lstCodes.Add("386");
            lstCountries.Add("Slovenia (+386)");

            lstCodes.Add("677");
            lstCountries.Add("Solomon Islands (+677)");

            lstCodes.Add("27");
            lstCountries.Add("South Africa (+27)");

            // Spain is repeated here, like Netherlands, with the same code and label as its entry
            // near the top of the list.
            lstCodes.Add("34");
            lstCountries.Add("Spain (+34)");

            lstCodes.Add("94");
            lstCountries.Add("Sri Lanka (+94)");

            lstCodes.Add("290");
            lstCountries.Add("St. Helena (+290)");

            lstCodes.Add("508");
            lstCountries.Add("St. Pierre And Miquelon (+508)");

            // "1809" appears three times (Dominican Republic, here, and Turks and Caicos Islands),
            // so the code alone cannot tell these labels apart.
            lstCodes.Add("1809");
            lstCountries.Add("St. Vincent and Grenadines (+1809)");

            lstCodes.Add("249");
            lstCountries.Add("Sudan (+249)");

            lstCodes.Add("597");
            lstCountries.Add("Suriname (+597)");

            lstCodes.Add("268");
            lstCountries.Add("Swaziland (+268)");

            lstCodes.Add("46");
            lstCountries.Add("Sweden (+46)");

            lstCodes.Add("41");
            lstCountries.Add("Switzerland (+41)");

            lstCodes.Add("963");
            lstCountries.Add("Syrian Arab Republic (+963)");

            lstCodes.Add("886");
            lstCountries.Add("Taiwan (+886)");

            lstCodes.Add("7");
            lstCountries.Add("Tajikistan (+7)");

            lstCodes.Add("255");
            lstCountries.Add("Tanzania (+255)");

            lstCodes.Add("66");
            lstCountries.Add("Thailand (+66)");

            lstCodes.Add("228");
            lstCountries.Add("Togo (+228)");

            lstCodes.Add("676");
            lstCountries.Add("Tonga (+676)");

            lstCodes.Add("868");
            lstCountries.Add("Trinidad and Tobago (+868)");

            lstCodes.Add("216");
            lstCountries.Add("Tunisia (+216)");

            lstCodes.Add("90");
            lstCountries.Add("Turkey (+90)");

            lstCodes.Add("993");
            lstCountries.Add("Turkmenistan (+993)");

            // Third use of "1809"; IndexOf("1809") returns the Dominican Republic entry, not this
            // one.
            lstCodes.Add("1809");
            lstCountries.Add("Turks and Caicos Islands (+1809)");

            lstCodes.Add("688");
            lstCountries.Add("Tuvalu (+688)");

            lstCodes.Add("256");
            lstCountries.Add("Uganda (+256)");

            lstCodes.Add("380");
            lstCountries.Add("Ukraine (+380)");

            lstCodes.Add("971");
            lstCountries.Add("United Arab Emirates (+971)");

            lstCodes.Add("598");
            lstCountries.Add("Uruguay (+598)");

            lstCodes.Add("7");
            lstCountries.Add("Uzbekistan (+7)");

            lstCodes.Add("678");
            lstCountries.Add("Vanuatu (+678)");

            lstCodes.Add("58");
            lstCountries.Add("Venezuela (+58)");

            lstCodes.Add("84");
            lstCountries.Add("Vietnam (+84)");

            lstCodes.Add("681");
            lstCountries.Add("Wallis and Futuna Islands (+681)");

            lstCodes.Add("967");
            lstCountries.Add("Yemen (+967)");

            lstCodes.Add("381");
            lstCountries.Add("Yugoslavia (+381)");

            lstCodes.Add("260");
            lstCountries.Add("Zambia (+260)");

            // Last pair. After it, both lists have the same count, and each label shows its own
            // code in brackets, so a control can display lstCountries while the code is read from
            // lstCodes at the same index.
            lstCodes.Add("263");
            lstCountries.Add("Zimbabwe (+263)");
        }
        #endregion
    }
}
