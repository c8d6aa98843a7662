using System;

namespace QuabeVo
{
	/// <summary>
	/// One event read off the Sipcentric event stream (a JSON object)
	/// </summary>
	public class cSipcentricEvent
	{
		private eEventType m_eventType = eEventType.Unknown;
		private string m_endPoint = "";
		private string m_callerNumber = "";
		private string m_callerName = "";

		public eEventType EventType
		{
			get
			{
				return m_eventType;
			}
		}
		/// <summary>
		/// URI of the endpoint the event is for
		/// </summary>
		public string EndPoint
		{
			get
			{
				return m_endPoint;
			}
		}
		public string CallerNumber
		{
			get
			{
				return m_callerNumber;
			}
		}
		public string CallerName
		{
			get
			{
				return m_callerName;
			}
		}

		public cSipcentricEvent(string json)
		{
			dynamic data = DynamicJson.Parse(json);

			if (data.IsDefined("event") && Convert.ToString(data["event"]) == "incomingcall")
				m_eventType = eEventType.IncomingCall;

			if (data.IsDefined("endpoint"))
				m_endPoint = Convert.ToString(data.endpoint);
			if (data.IsDefined("callerNumber"))
				m_callerNumber = Convert.ToString(data.callerNumber);
			if (data.IsDefined("callerName"))
				m_callerName = Convert.ToString(data.callerName);
		}
	}
}
