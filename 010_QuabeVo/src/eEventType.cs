namespace QuabeVo
{
	/// <summary>
	/// Kind of event read off the Sipcentric event stream
	/// </summary>
	public enum eEventType
	{
		Unknown,
		IncomingCall
	}
}
