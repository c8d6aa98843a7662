namespace PelroVo
{
	/// <summary>
	/// Which originator value an SMS carries (see cSMSBase.OriginatorType).
	/// </summary>
	public enum eSMSOriginatorType
	{
		Text11Chars = 0,
		MobileNum,
		Email
	}
}
