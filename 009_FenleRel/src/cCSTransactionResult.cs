using System;
using System.Text;
using ThePaymentGateway.Common;

namespace FenleRel
{
  /// <summary>
  /// CommidiaPay transaction result class.
  /// </summary>
  /// <remarks>
  /// Contains the result of a transaction sent to the CommidiaPay service.
  /// Notes regarding properties :-
  ///  * <b>StatusCode</b>, <b>Message</b> and <b>ErrorDetails</b> are set for both successful
  ///    and failed transactions.
  ///  * The remainder of the properties are only set for successful transactions.
  ///  * <b>CV2CheckResult</b> and <b>PostcodeCheckResult</b> will only return a
  ///    result if the order parameters specified that they should be checked.
  ///  * When the <b>Message</b> property indicates that a card has been declined on the AVS
  ///    check, <b>PostcodeCheckResult</b> will be <b>false</b>.
  ///  * When the <b>Message</b> property indicates that a card has been declined on the CV2
  ///    check, <b>CV2CheckResult</b> will be <b>false</b>.
  ///  * When the <b>Message</b> property indicates that a card has been declined on the MOD10
  ///    check, <b>CardLuhnCheckRequired</b> will be <b>true</b>.
  ///  * When a transaction fails due to a problem with the issue number or card start
  ///    date, then <b>CardIssueNumStatus</b> and <b>CardStartDateStatus</b> will contain
  ///    the relevant status values.
  /// </remarks>
  public class cCSTransactionResult
  {
    #region Properties

    /// <summary>
    /// Transaction status code.
    /// </summary>
    /// <remarks>
    /// This property can have the following special values :-
    /// <list type="table">
    ///  <listheader><term>Value</term><description>Definition</description></listheader>
    ///  <item>
    ///   <term>-1</term>
    ///   <description>Indicates that <see cref="Clear"/> has been called.</description>
    ///  </item>
    /// </list>
    /// </remarks>
    public Int32 StatusCode
    {
      get;
      set;
    }

    /// <summary>
    /// Transaction message text.
    /// </summary>
    /// <remarks>
    /// This message is one of the standard CommidiaPay/Streamline messages. It is
    /// always populated regardless of the result of the transaction.
    /// </remarks>
    /// <seealso cref="FenleRel.cCSTransactionResult.StatusCode"/>
    public String Message
    {
      get;
      set;
    }

    /// <summary>
    /// Transaction error details.
    /// </summary>
    /// <remarks>
    /// Additional detail regarding errors, when present, are supplied in
    /// this property. The actual message is supplied via the Message
    /// property, and this field is populated regardless of the result of
    /// the transaction.
    /// </remarks>
    /// <seealso cref="FenleRel.cCSTransactionResult.StatusCode"/>
    public String[] ErrorDetails
    {
      get
      {
        // A copy is returned on every read, so changing the returned array never alters the stored
        // details; ErrorDetails is read-only, and SetErrorDetails is the only way to fill it.
        return m_errorDetails.ToArray();
      }
    }
    /// <summary>
    /// Copies each entry of the list into the private store, in order and including duplicates.
    /// </summary>
    public void SetErrorDetails(StringList lst)
    {
      // The old details are cleared first, so each call replaces the list rather than adding to
      // it; an empty StringList leaves no details.
      m_errorDetails.Clear();
      for (int n = 0; n < lst.Count; n++)
      {
        m_errorDetails.Add(lst[n]);
      }
    }

    /// <summary>
    /// Transaction auth code.
    /// </summary>
    /// <remarks>
    /// This property is only populated when a transaction has been
    /// successfully authorised.
    /// </remarks>
    public String AuthCode
    {
      get;
      set;
    }

    /// <summary>
    /// Amount authorised.
    /// </summary>
    /// <remarks>
    /// This property is only populated when a transaction has been
    /// successfully authorised.
    /// </remarks>
    public Decimal AmountReceived
    {
      get;
      set;
    }

    /// <summary>
    /// Transaction cross reference.
    /// </summary>
    /// <remarks>
    /// This property is only populated when a transaction has been
    /// successfully authorised.
    /// </remarks>
    public String CrossRef
    {
      get;
      set;
    }

    /// <summary>
    /// Card type.
    /// </summary>
    /// <remarks>
    /// This property is only populated when a transaction has been
    /// successfully authorised.
    /// </remarks>
    public eCSCardType CardType
    {
      get;
      set;
    }

    /// <summary>
    /// Card issuer.
    /// </summary>
    /// <remarks>
    /// This property is only populated when a transaction has been
    /// successfully authorised.
    /// </remarks>
    public String CardIssuer
    {
      get;
      set;
    }

    /// <summary>
    /// Card issue number status.
    /// </summary>
    /// <remarks>
    /// This property has a more detailed status about a card's issue
    /// number.
    /// </remarks>
    public eCSCardDataStatus CardIssueNumStatus
    {
      get;
      set;
    }

    /// <summary>
    /// Card start date status.
    /// </summary>
    /// <remarks>
    /// This property has a more detailed status about a card's start
    /// date.
    /// </remarks>
    public eCSCardDataStatus CardStartDateStatus
    {
      get;
      set;
    }

    /// <summary>
    /// Luhn check required.
    /// </summary>
    /// <remarks>
    /// This property indicates whether a MOD10 check is required on the
    /// cardholder's card number that was used in the transaction.
    /// </remarks>
    public Boolean CardLuhnCheckRequired
    {
      get;
      set;
    }

    /// <summary>
    /// CV2 check result.
    /// </summary>
    /// <remarks>
    /// If the transaction requested a CV2 check, then this property will be set.
    /// </remarks>
    public eCSCheckResult CV2CheckResult
    {
      get;
      set;
    }

    /// <summary>
    /// Postcode check result.
    /// </summary>
    /// <remarks>
    /// If the transaction requested an AVS check, then this property will be set.
    /// </remarks>
    public eCSCheckResult PostcodeCheckResult
    {
      get;
      set;
    }
    #endregion

    /// <summary>
    /// This field is created when declared, before the constructor runs, so it is never null when
    /// Clear or SetErrorDetails use it.
    /// </summary>
    private System.Collections.Generic.List<string> m_errorDetails = new System.Collections.Generic.List<string>();

    /// <summary>
    /// Default constructor.
    /// </summary>
    public cCSTransactionResult()
    {
      // Clear sets every field, so a new result starts with StatusCode -1, empty strings, zero
      // amount and Unknown statuses instead of language defaults.
      Clear();
    }

    /// <summary>
    /// Clears fields.
    /// </summary>
    public void Clear()
    {
      // -1 marks a cleared result and is never a success code, so ToShortString reports
      // "Transaction Failed" until a real status is set.
      StatusCode = -1;
      Message = "";
      m_errorDetails.Clear();
      AuthCode = "";
      AmountReceived = 0M;
      CrossRef = "";
      CardType = eCSCardType.Unknown;
      CardIssuer = "";
      CardIssueNumStatus = eCSCardDataStatus.Unknown;
      CardStartDateStatus = eCSCardDataStatus.Unknown;
      CardLuhnCheckRequired = false;
      CV2CheckResult = eCSCheckResult.Unknown;
      PostcodeCheckResult = eCSCheckResult.Unknown;
    }

    /// <summary>
    /// Returns a short message string.
    /// </summary>
    /// <returns>Returns the short message.</returns>
    public string ToShortString()
    {
      // Status 5 is tested twice, AVS before CV2, so a message mentioning both gives "Declined on
      // Address". A status 5 message with neither word falls through to "Transaction Failed".
      // Matching ignores case because both the message and the searched words are upper case.
      if (StatusCode == 0)
        return "Transaction Successful";
      else if (StatusCode == 4)
        return "Card Referred";
      else if ((StatusCode == 5) && Message.ToUpper().Contains("AVS"))
        return "Declined on Address";
      else if ((StatusCode == 5) && Message.ToUpper().Contains("CV2"))
        return "Declined on CV2";
      else if (StatusCode == 30)
        return "Invalid Card Details";
      else
        return "Transaction Failed";
    }

    /// <summary>
    /// Converts to string.
    /// </summary>
    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();

      // The first line only tells success (status 0) from failure; a cleared result shows as
      // "FAILED (code -1)".
      sb.AppendLine(StatusCode == 0 ? "Transaction SUCCESSFUL" : ("Transaction FAILED (code " + StatusCode.ToString() + ")"));

      // Properties are found by reflection, so any public property added later is printed here
      // without further changes. ErrorDetails and StatusCode are left out because they are written
      // in their own form above and below.
      foreach (System.Reflection.PropertyInfo pi in GetType().GetProperties())
      {
        if ((pi.Name != "ErrorDetails") && (pi.Name != "StatusCode"))
        {
          string szPropertyName = pi.Name;
          object oPropertyValue = pi.GetValue(this, null);
          // A null value, such as a string property set to null after Clear, prints as an empty
          // value instead of failing.
          string szPropertyValue = oPropertyValue == null ? "" : oPropertyValue.ToString();
          // Check for decimal places: minor units padded to three digits, so 5 prints as 0.05
          if (szPropertyName == "AmountReceived")
          {
            szPropertyValue = szPropertyValue.PadLeft(3, '0');
            szPropertyValue = szPropertyValue.Insert(szPropertyValue.Length - 2, ".");
          }
          sb.AppendLine(szPropertyName + " : " + szPropertyValue);
        }
      }
      // The heading is only written when there is at least one detail, so a result without errors
      // ends after the property lines.
      if (m_errorDetails.Count > 0)
      {
        sb.AppendLine("Error Details :-");
        foreach (string s in m_errorDetails)
        {
          sb.AppendLine(s);
        }
      }

      return sb.ToString();
    }
  }
}
