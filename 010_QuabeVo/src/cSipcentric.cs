/*
 * Wraps a hosted PBX REST API for one account. Connect loads the account's phone and virtual
 * endpoints into an extension-to-URI map and picks the user's own endpoint, which Call and the
 * listener then use. Every plain HTTP call goes through DoRequest, which returns the body or the
 * exception text, so callers judge success by whether the text starts with a brace or is empty.
 * GetCallHistory turns the call list into a DataTable and folds redirected legs into their
 * original incoming call. StartListener reads an event stream on a BackgroundWorker, splits it
 * into JSON objects by counting braces, and raises OnGotEvent only for incoming calls to the own
 * endpoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using System.Dynamic;
using System.ComponentModel;

namespace QuabeVo
{
	public class cSipcentric : IDisposable
	{
		/// <summary>
		/// Set by Connect and sent with every request, including the listener stream.
		/// </summary>
		private NetworkCredential m_Credentials = new NetworkCredential();
		private bool m_isConnected = false;
		private int m_myExtension = 0;
		private string m_myExtensionURI = "";
		/// <summary>
		/// Extension short number to endpoint URI, filled only by Connect; read by the MyExtension
		/// setter, the Extensions property and Connect's fallback.
		/// </summary>
		private Dictionary<int, string> m_extensionEndPoints = new Dictionary<int, string>();
		
		public bool IsConnected
		{
			get
			{
				return m_isConnected;
			}
		}

		public bool IsListening
		{
			get
			{
				// The field is nulled by StopListener, so this is false after a stop even while
				// the old worker is still winding down.
				return m_listenThread != null && m_listenThread.IsBusy;
			}
		}
		public string Username
		{
			get
			{
				return m_Credentials.UserName;
			}
		}
		public string Password
		{
			get
			{
				return m_Credentials.Password;
			}
		}
		public int MyExtension
		{
			get
			{
				return m_myExtension;
			}
			set
			{
				// Before Connect the map is empty, so any number is kept without a URI and Connect
				// resolves it later; once connected the number must be in the map, and the URI
				// changes with it so Call dials from the new endpoint.
				if (IsConnected == false)
				{
					m_myExtension = value;
				}
				else
				{
					if (m_extensionEndPoints.ContainsKey(value) == false)
						throw new Exception("Extension " + value + " not found");

					m_myExtension = value;
					m_myExtensionURI = m_extensionEndPoints[value];
				}
			}
		}

		public cSipcentric()
		{
			// constructor
		}
		
		public void Dispose()
		{
			// Disconnect also calls StopListener; the second call does nothing because the worker
			// field is already null.
			StopListener();
			Disconnect();
		}

		public void Connect(string aUsername, string aPassword, int aMyExtension)
		{
			if (m_isConnected == true)
				throw new Exception("Connection already established - call '.Disconnect()' first");
			
			// Stays false until the very end, so any failure below leaves the object disconnected
			// and Connect can be retried.
			m_isConnected = false;
			m_Credentials.UserName = aUsername;
			m_Credentials.Password = aPassword;
			m_myExtension = aMyExtension;

			// Cleared so a reconnect with another account keeps none of the previous extensions.
			m_extensionEndPoints.Clear();
			m_myExtensionURI = "";
			
			try
			{
                // get endpoints for 'my' account
                string sResult = DoRequest("https://pbx.sipcentric.com/api/v1/customers/me/endpoints/", "", "GET");
               
				// DoRequest hands back the exception message on failure, so anything that is not a
				// JSON object is raised as that message.
				if (sResult.StartsWith("{") == false)
					throw new Exception(sResult);

				dynamic data = DynamicJson.Parse(sResult);

				foreach (var item in data.items)
				{
					// Other endpoint types are skipped. A short number that ToInt cannot convert
					// becomes 0, and a repeated number makes Dictionary.Add throw, which aborts
					// Connect.
					if (item.type == "phone" || item.type == "virtual")
					{
						int extensionNo = ToInt(item.shortNumber);

						// add to extensions list
						m_extensionEndPoints.Add(extensionNo, item.uri);

						// is it me?
						if (extensionNo == m_myExtension)
						{
							m_myExtensionURI = item.uri;
						}
					}
				}

				// The requested extension was not found, e.g. 205 asked for on an account with 201
				// and 202, so the first key the dictionary yields is used; with no endpoints at
				// all First throws and the object stays disconnected.
				if (m_myExtensionURI == "")
				{
					// use first extension
					m_myExtension = m_extensionEndPoints.Keys.First();
					m_myExtensionURI = m_extensionEndPoints[m_myExtension];
				}

				m_isConnected = true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public void Disconnect()
		{
			StopListener();
			m_isConnected = false;
		}

		public void Call(string Number)
		{
			CheckConnected();

			// Anonymous object serialized to the JSON body of the call request: dial the number
			// from the own endpoint.
			var item = new
			{
				source = "call",
				endpoint = m_myExtensionURI,
				number = Number
			};

			string aJSON = DynamicJson.Serialize(item);

			string sResult = DoRequest("https://pbx.sipcentric.com/api/v1/customers/me/calls", aJSON, "POST");

			// A successful request returns an empty body; any text, including a DoRequest error
			// message, is raised.
			if (sResult != "")
				throw new Exception(sResult);
		}
		
		public void DownloadRecording(string RecordingURI, string DestFile)
		{
			CheckConnected();

			// A link containing linkedId= is a lookup that returns a list of recordings; its first
			// item's URI is fed back into this method, which then takes the direct download path
			// below.
			if (RecordingURI.Contains("linkedId="))
			{
				string sResult = DoRequest(RecordingURI, "", "GET");
			   
				if (sResult.StartsWith("{") == false)
					throw new Exception(sResult);

				dynamic data = DynamicJson.Parse(sResult);

				if (!data.IsDefined("items"))
					throw new Exception("There is no recording associated with this call");

				// download linked recording - will be a .wav file
				try
				{
					// Only the first recording is fetched; an empty items list fails here and is
					// rethrown with the lookup link in the message.
					string sURL = data.items[0].uri;
					DownloadRecording(sURL, DestFile);
				}
				catch(Exception err)
				{
					throw new Exception("Unable to download recording from: " + RecordingURI + Environment.NewLine + err.Message, err);
				}

				return;
			}

			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(RecordingURI);
				request.Method = "GET";
				request.Credentials = m_Credentials;
				request.Accept = "audio/wav";
				
				HttpWebResponse response = (HttpWebResponse)request.GetResponse();

				using (BinaryReader reader = new BinaryReader(response.GetResponseStream()))
				{
					// FileMode.Create overwrites an existing file at DestFile.
					using (FileStream output = new FileStream(DestFile, FileMode.Create, FileAccess.ReadWrite))
					{
						byte[] buffer = new byte[1024];
						int readCount;
						// Copies in 1 KB chunks until Read returns 0 at the end of the response.
						while ((readCount = reader.Read(buffer, 0, 1024)) > 0)
						{
							output.Write(buffer, 0, readCount);
						}
					}
				}
			}
			catch (Exception err)
			{
				throw err;
			}
		}

		public DataTable GetCallHistory(DateTime StartDate, DateTime? EndDate = null)
		{
			// retrieve from sipcentric
			try
			{
				// StartDate is sent as UTC via DateTimeToISO8601, so a local time is shifted by
				// the machine's offset.
				string sURL = "https://pbx.sipcentric.com/api/v1/customers/me/calls?includeLocal=true&pageSize=999999&startedAfter=" + DateTimeToISO8601(StartDate);
                
				if (EndDate.HasValue)
				{
					sURL += "&startedBefore=" + DateTimeToISO8601(EndDate.Value);
				}

                string sResult = DoRequest(sURL, "", "GET");
               
                if (sResult.StartsWith("{") == false)
                    throw new Exception(sResult);

                // create data table to store data
                DataTable dtResult = new DataTable();
				// Working columns linkedid and is_original_incoming are used for merging and
				// removed before the table is returned.
				DataColumn dcCallID = new DataColumn("callid");
				DataColumn dcLinkedID = new DataColumn("linkedid");
				DataColumn dcDateTime = new DataColumn("datetime"); dcDateTime.DataType = typeof(DateTime);
				DataColumn dcType = new DataColumn("calltype");
				DataColumn dcDirection = new DataColumn("direction");
				DataColumn dcFrom = new DataColumn("from");
				DataColumn dcTo = new DataColumn("to");
				DataColumn dcPath = new DataColumn("path");
				DataColumn dcSecs = new DataColumn("secs"); dcSecs.DataType = typeof(int);
				DataColumn dcDuration = new DataColumn("duration");
				DataColumn dcOutcome = new DataColumn("outcome");
				DataColumn dcRecording = new DataColumn("recording");
				DataColumn dcIsOriginalIncoming = new DataColumn("is_original_incoming"); dcIsOriginalIncoming.DataType = typeof(int);

                dtResult.Columns.AddRange(new DataColumn[] { dcCallID, dcLinkedID, dcDateTime, dcType, dcDirection, dcFrom, dcTo, dcPath, dcSecs, dcDuration, dcOutcome, dcRecording, dcIsOriginalIncoming });

				dynamic data = DynamicJson.Parse(sResult);
								
				if (data.IsDefined("items"))
				{
					foreach (var item in data.items)
					{
                        DataRow row = dtResult.NewRow();
						row["callid"] = item.callId;
						row["linkedid"] = item.linkedId;
						row["datetime"] = ToDateTime(item.callStarted);
						row["calltype"] = item.callType;
						row["direction"] = item.direction;
						
						// When from is absent the cell stays DBNull.
						if (item.IsDefined("from"))	// not on a redirect
							row["from"] = item.from;
						row["to"] = item.to;
						row["secs"] = ToInt(item.duration);
						row["outcome"] = item.outcome;
						// Stored as text; ToString turns a missing link into an empty string.
						row["recording"] = ToString(item.links["recordings"]);

						// mark if it was originally an incoming call - to prevent doubling up of duration totals
						row["is_original_incoming"] = item.callType == "external" && item.direction == "in" && item.callId == item.linkedId;
                        dtResult.Rows.Add(row);
					}

                    // concatenate diverted calls
                    dtResult.AcceptChanges();

                    // Rows.Count is read again on every pass because the inner loop removes rows.
                    for (int i = 0; i < dtResult.Rows.Count; i++)
                    {
                        DataRow row = dtResult.Rows[i];

                        // if is original incoming because of redirects - find the next incoming call in the list, and append from, to, duration info
						bool isOriginalIncoming = ToBool(row["is_original_incoming"]);
						string linkedId = ToString(row["linkedid"]);
						if (isOriginalIncoming)
                        {
							// Non-original legs of the same call, oldest first; single quotes are
							// doubled for the filter literal. E.g. original A to B with legs to C
							// then D gives path "A --> B --> C --> D" and to D.
							DataRow[] nextRows = dtResult.Select("is_original_incoming=false and linkedid='" + linkedId.Replace("'", "''") + "'", "datetime");
							
							for (int j = 0; j < nextRows.Length; j++)
							{
								DataRow nextRow = nextRows[j];
								if (ToString(row["path"]) == "")
									row["path"] = row["from"] + " --> " + row["to"];
								
								row["path"] = ToString(row["path"]) + " --> " + ToString(nextRow["to"]);

								if (j == nextRows.Length - 1)
									row["to"] = nextRow["to"];		// final destination

								// Overwritten, not added, so the last leg's duration is kept.
								row["secs"] = nextRow["secs"]; // total time
								
								// Merged legs are dropped so each call appears once.
								dtResult.Rows.Remove(nextRow);
							}
						}
                    }
				}

                // add duration field
                foreach (DataRow row in dtResult.Rows)
                {
                    // E.g. 3725 seconds gives "01:02:05"; hh shows only the hours part, so whole
                    // days are not shown.
                    TimeSpan ts = TimeSpan.FromSeconds(ToInt(row["secs"]));
                    row["duration"] = ts.ToString(@"hh\:mm\:ss");

					// Rows that were not merged get a plain "from --> to" path; a DBNull from adds
					// nothing before the arrow.
					if (row["path"] is DBNull)
						row["path"] = row["from"] + " --> " + row["to"];						
				}

				// remove linkedid column
				dtResult.Columns.Remove("linkedid");
				dtResult.Columns.Remove("is_original_incoming");

				return dtResult;
			}
			catch (Exception err)
			{
				throw err;
			}
	
		}
		
		/// <summary>
		/// Returns the response body, or the exception message if creating, sending or reading
		/// fails. Only POST writes a body; every request carries the JSON content type and the
		/// stored credentials.
		/// </summary>
		private string DoRequest(string uri, string JSON, string Method)
		{
			// return blank or error
			string strResult = "";

			try
			{
				// Create a HttpWebrequest object to the desired URL. 
				HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
				myHttpWebRequest.ContentType = "application/json";
				myHttpWebRequest.Method = Method;
				myHttpWebRequest.Credentials = m_Credentials;

				if (Method == "POST")
				{
					using (var streamWriter = new StreamWriter(myHttpWebRequest.GetRequestStream()))
					{
						streamWriter.Write(JSON);
						streamWriter.Flush();
						streamWriter.Close();
					}
				}

				// doit
				HttpWebResponse myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
				
				using (var streamReader = new StreamReader(myHttpWebResponse.GetResponseStream()))
				{
					strResult = streamReader.ReadToEnd();
				}
			}
			catch (Exception ex)
			{
				return ex.Message;
			}

			return strResult;
		}
		
		private void CheckConnected()
		{
			if (m_isConnected == false)
				throw new Exception("cSipcentric not connected - call 'cSipcentric.Connect(...)' first");
		}
		
		#region various

		private static string ToString(object obj)
		{
			// Null, DBNull and a failing ToString all give an empty string; ToInt, ToBool and
			// ToDateTime below follow the same pattern with 0, false and a fallback date.
			if (obj == null || obj is DBNull)
				return string.Empty;
			else
			{
				try
				{
					return obj.ToString();
				}
				catch (Exception)
				{
					return string.Empty;
				}
			}
		}
		private static int ToInt(object obj)
		{
			if (obj == null || obj is DBNull)
				return 0;
			else
			{
				try
				{
					return Convert.ToInt32(obj);
				}
				catch (Exception)
				{
					return 0;
				}
			}
		}

		private static bool ToBool(object obj)
		{
			if (obj == null || obj is DBNull)
				return false;
			else
			{
				try
				{
					return Convert.ToBoolean(obj);
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		private static DateTime ToDateTime(object obj)
		{
			// A missing or unconvertible value becomes 1 January 1900.
			return ToDateTime(obj, new DateTime(1900, 1, 1));
		}
		
		private static DateTime ToDateTime(object obj, DateTime DTError)
		{
			if (obj == null || obj is DBNull)
				return DTError;
			else
			{
				try
				{
					return Convert.ToDateTime(obj);
				}
				catch (Exception)
				{
					return DTError;
				}
			}
		}

		private static int StrCount(string Str, char Chr)
		{
			return StrCount(Str, Chr, 0, Str.Length);
		}

		/// <summary>
		/// Counts Chr in positions StartIndex up to but not including the smaller of FinishIndex
		/// and the length; a negative StartIndex yields 0.
		/// </summary>
		private static int StrCount(string Str, char Chr, int StartIndex, int FinishIndex)
		{
			int nCount = 0;

			for (int i = StartIndex; i >= 0; i++)
			{
				if (i >= Str.Length || i >= FinishIndex)
					break;

				if (Str[i] == Chr)
					nCount++;
			}

			return nCount;
		}

		private static string DateTimeToISO8601(DateTime dt)
		{
			// The local time is converted to UTC, which "Z" marks.
			return dt.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");
		}

		#endregion

		#region Listener

		/// <summary>
		/// Pingback when an event on Listener occurs
		/// </summary>
		/// <param name="Sender"></param>
		/// <param name="Event"></param>
		public delegate void del_OnGotEvent(object Sender, cSipcentricEvent Event);
		public event del_OnGotEvent OnGotEvent;

        /// <summary>
        /// Pingback when the listener is dropped
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="ErrorMsg"></param>
        public delegate void del_OnListenerDropped(object Sender, string ErrorMsg);
		public event del_OnListenerDropped OnListenerDropped;


		/// <summary>
		/// Milliseconds; 120000 is two minutes. Applied as the stream's read timeout and reapplied
		/// after every character, so a change takes effect while listening.
		/// </summary>
		private int m_listenerTimeout = 120000;	// 2 minutes timeout on the listen
		public int ListenerTimeout
		{
			get
			{
				return m_listenerTimeout;
			}
			set
			{
				m_listenerTimeout = value;
			}
		}

		private BackgroundWorker m_listenThread = null;
		private HttpWebRequest m_listenRequest = null;
		private StringBuilder m_listenData = new StringBuilder();
		private Exception m_listenException = null;

		public List<int> Extensions
		{
			get
			{
				// Same check and message as CheckConnected.
				if (IsConnected == false)
					throw new Exception("cSipcentric not connected - call 'cSipcentric.Connect(...)' first");

				// Returns a copy, so changing the list does not touch the endpoint map.
				List<int> result = new List<int>();

				foreach (int item in m_extensionEndPoints.Keys)
				{
					result.Add(item);
				}

				return result;
			}
		}
		
		public void StartListener()
		{
			CheckConnected();
			// Any running worker is stopped first, so at most one listener is current.
			StopListener();
			m_listenThread = new BackgroundWorker();
			m_listenThread.DoWork += m_listenThread_DoWork;
			m_listenThread.ProgressChanged += m_listenThread_ProgressChanged;
			m_listenThread.RunWorkerCompleted += m_listenThread_RunWorkerCompleted;
			m_listenThread.WorkerReportsProgress = true;
			m_listenThread.WorkerSupportsCancellation = true;
			// Cleared so a partial event from an earlier stream is not prefixed to the new one.
			m_listenData.Clear();
			m_listenThread.RunWorkerAsync();
		}

		public void StopListener()
		{
			if (m_listenThread != null)
			{
				// CancelAsync only sets a flag, which the read loop checks between characters.
				if (m_listenThread.IsBusy)
					m_listenThread.CancelAsync();
				// Closes the stream at once instead of at its next character or timeout.
				if (m_listenRequest != null)
					m_listenRequest.Abort();

				m_listenThread.Dispose();
				// With the field nulled, late ProgressChanged and RunWorkerCompleted calls from
				// the old worker fail their sender check and are ignored.
				m_listenThread = null;
			}
		}

		private void m_listenThread_DoWork(object sender, DoWorkEventArgs e)
		{
			m_listenException = null;

			if (m_listenThread == null)
				return;

			// Kept in a field so StopListener can abort it from another thread. An exception from
			// GetResponse is not caught here and reaches RunWorkerCompleted as e.Error.
			HttpWebRequest request = m_listenRequest = (HttpWebRequest)WebRequest.Create("https://pbx.sipcentric.com/api/v1/stream");
			request.Credentials = m_Credentials;
			HttpWebResponse response = (HttpWebResponse)request.GetResponse();

			using (Stream stream = response.GetResponseStream())
			{
				stream.ReadTimeout = m_listenerTimeout;
				using (StreamReader reader = new StreamReader(stream, System.Text.Encoding.UTF8))
				{
					try
					{
						char[] cachebuff = new char[1];
						int i = reader.Read(cachebuff, 0, 1);
						// Events arrive one character at a time so that each closing brace can be
						// checked at once. The loop ends when the stream closes or when the worker
						// running it is cancelled.
						while (i > 0 && !((BackgroundWorker)sender).CancellationPending)
						{
							ReceivedChar(cachebuff[0], (BackgroundWorker)sender);
							
							i = reader.Read(cachebuff, 0, 1);
							// Read again so a change to ListenerTimeout applies to the next read.
							stream.ReadTimeout = m_listenerTimeout;
						}
					}
					catch (WebException err)
					{
						// expect timeout if there are no calls for x seconds
						m_listenException = err;
						return;
					}
				}
			}
		}

        /// <summary>
        /// Parses incoming from listener from each character/event in JSON
        /// </summary>
        /// <param name="AChar">Character/event in JSON</param>
        /// <param name="AWorker">The worker reading the stream, which reports the event</param>
        private void ReceivedChar(char AChar, BackgroundWorker AWorker)
        {
            // Everything is buffered, including text between objects, until braces balance.
            m_listenData.Append(AChar);

            if (AChar == '}')
            {
                // check if event is complete
                string sData = m_listenData.ToString();

                // Counted over the whole buffer, so nested objects complete only at the outer
                // closing brace: for "{"a":{"b":1}}" the first } gives 2 and 1, the second gives 2
                // and 2.
                int nCountO = StrCount(sData, '{');
                int nCountC = StrCount(sData, '}');

                if (nCountO == nCountC)
                {
                    // Anything before the first brace, such as line breaks between events, is
                    // dropped.
                    int pos = sData.IndexOf("{");
                    string sEvent = sData.Substring(pos, sData.Length - pos);
                    // ProgressChanged is raised through the synchronization context captured when
                    // the worker started, which keeps handlers off the reading thread when such a
                    // context exists.
                    AWorker.ReportProgress(0, sEvent);
                    m_listenData.Clear();
                }
            }
        }

        /// <summary>
        /// Process the incoming event packet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Progress Changed Event Data, userstate contains JSON Event Data</param>
        private void m_listenThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Events from a worker that has been stopped or replaced are ignored.
            if (OnGotEvent == null || sender != m_listenThread)
                return;

            string sEvent = e.UserState.ToString();
            cSipcentricEvent newEvent = new cSipcentricEvent(sEvent);

			// The event's endpoint must match the end of the own URI; other event types and other
			// extensions are dropped.
			if (newEvent.EventType == eEventType.IncomingCall && m_myExtensionURI.EndsWith(newEvent.EndPoint))
			{
				// only send message for me - all others are irrelevant
				OnGotEvent(this, newEvent);
			}
        }

        private void m_listenThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The drop is reported for a timeout, a failed connection or any other error of the
            // worker that is still current. A stop requested by the caller replaces or clears the
            // worker and so is not reported.
            Exception err = e.Error ?? m_listenException;
            if (err != null && OnListenerDropped != null && sender == m_listenThread)
            {
                OnListenerDropped(this, err.Message);
            }
        }
		#endregion
	}
	
	
}
