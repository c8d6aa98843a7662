using ZenleVo;
using System.Web;

namespace PelroVo
{
public abstract class cSMSBase
{
	//this class is a basic abstract class implementing some messy functionality,
	//we use this for bits that are the same across all SMS services.
	
	protected string m_username=""; 
	protected string m_password="";
	protected string m_countryCode = "44"; //we cover the uk by default
	
	protected string m_lastError = ""; //property value is stored in this member variable.

	//bool for config
	protected bool m_canTextLandlines=false;
	
	//originator type, decides which originator value below is used
	protected eSMSOriginatorType m_originatorType = eSMSOriginatorType.Text11Chars;
	
	/// <summary>
	/// Non-empty by default, so a Text11Chars type passes IsConfigured with only credentials set.
	/// </summary>
	protected string m_originatorText = "unknown";
	protected string m_originatorMobile="";
	protected string m_originatorEmail="";
	
	//Abstract methods to be overridden:
	public abstract bool TestService();
	/// <summary>
	/// Implementations return false on failure; LastError is the shared place to leave the reason.
	/// </summary>
	public abstract bool SendSMS(string ToNumber, string Msg, string ClientRef, string MsgRef);
	public abstract double GetCredits();
	
	public bool SendSMS(string ToNumber, string Msg) //overload for simple texting
	{
		// Fixed placeholder references are passed, so every simple send carries the same ClientRef
		// and MsgRef values.
		return SendSMS(ToNumber, Msg, "ClientRef", "MsgRef");
	}
	
	//Allow SMS uname and pass to be reset without knowing which SMS module in use is used (use of base class)
	public string Username
	{
		get {return m_username;}
		set { m_username=value; }
	}
	
	public string Password
	{
		get {return m_password;}
		set { m_password=value; }
	}
	
	//Override CountryCode
	public virtual string CountryCode
	{
		get { return m_countryCode; }
		set { m_countryCode = value;}
	}
	
	// Allow Last error to be checked by user without knowing which SMS module in use (use of base class)
	public string LastError{
		
		get {return m_lastError;}
		set { m_lastError=value; }
	}
	
	//New text flag
	public bool CanTextLandlines
	{
		get { return m_canTextLandlines; }
		set { m_canTextLandlines = value; }
	}
	

	
	public eSMSOriginatorType OriginatorType
	{
		get {return m_originatorType;}
		set {m_originatorType = value;}
	}
	
	//Originator Text
	public virtual string OriginatorText
	{
		get {return m_originatorText;}
		set {m_originatorText = value;}
	}
	
	//Originator Mobile
	public virtual string OriginatorMobile
	{
		get {return m_originatorMobile;}
		set
		{		
			m_originatorMobile = value;
		}
	}
	
	//Originator Email
	public string OriginatorEmail
	{
		get {return m_originatorEmail;}
		set {m_originatorEmail = value;}
	}
	
	// Allow us to find out whether class is configured or not - if no Username, or Pass,
	//Or Originator type with matching originator

	public bool IsConfigured
	{
		get
		{
			// look for uname, password and parameters required for originator type
			
			if ((m_username!="") && (m_password!=""))
			{
			
				// Text11Chars needs OriginatorText; Email and MobileNum each need their own field.
				// Any other value never counts as configured.
				if ( (m_originatorType == eSMSOriginatorType.Text11Chars && m_originatorText!="")  ||
					(m_originatorType == eSMSOriginatorType.Email && m_originatorEmail!="" ) ||
					(m_originatorType== eSMSOriginatorType.MobileNum && m_originatorMobile!=""))
						return true;
			
			}
			
			// Also reached when the username or password is empty, whatever the originator fields
			// hold.
			return false;
		}
	}

	
	public string FormatNumber(string Num)
	{
		
		// The number is formatted with the current country code, so changing CountryCode first
		// changes how later numbers are sent.
		return cSMSUtils.FormatNumber(Num,m_countryCode);
	}
}
}
