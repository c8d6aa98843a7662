// Stands in for the Sipcentric hosted PBX API (https://pbx.sipcentric.com/api/v1/), which cannot be
// reached from here. A small HTTP server on 127.0.0.1 (free port) for the account it is given: Basic
// sign-in, the endpoint list, placing calls, call history filtered by start time, recordings, and a
// long-lived stream of JSON events. Point the code at it with
// LocalRedirect.Point("https://pbx.sipcentric.com/", server.Url).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class SipcentricServer : IDisposable
    {
        public class Endpoint { public int Id; public string Type, ShortNumber, Name; }
        public class CallRecord { public string CallId, LinkedId, CallType, Direction, From, To, Outcome; public DateTime Started; public int Duration; }
        public class PlacedCall { public string Endpoint, Number; }

        readonly string user, password;
        readonly HttpListener listener = new HttpListener();
        readonly List<BlockingCollection<string>> streams = new List<BlockingCollection<string>>();
        readonly CancellationTokenSource stop = new CancellationTokenSource();

        public readonly List<Endpoint> Endpoints = new List<Endpoint>();
        public readonly List<CallRecord> Calls = new List<CallRecord>();
        /// <summary>WAV bytes of the recording of a call, by its linkedId.</summary>
        public readonly Dictionary<string, byte[]> Recordings = new Dictionary<string, byte[]>();
        /// <summary>Calls placed through POST customers/me/calls, in order.</summary>
        public readonly List<PlacedCall> Placed = new List<PlacedCall>();
        public string Url { get; private set; }

        public SipcentricServer(string user, string password)
        {
            this.user = user;
            this.password = password;
            Url = LocalRedirect.StartOnFreePort(listener);
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string EndpointUri(Endpoint e) { return Url + "api/v1/customers/me/endpoints/" + e.Id; }

        /// <summary>Number of event streams open now.</summary>
        public int StreamCount { get { lock (streams) return streams.Count; } }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                // A thread of its own: an event stream keeps its handler for as long as it is open,
                // and on the pool it would hold back the requests and I/O queued behind it.
                new Thread(() => Handle(ctx)) { IsBackground = true }.Start();
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            var res = ctx.Response;
            try
            {
                if (!SignedIn(req.Headers["Authorization"]))
                {
                    res.AddHeader("WWW-Authenticate", "Basic realm=\"sipcentric\"");
                    Reply(res, 401, "");
                    return;
                }
                string path = req.Url.AbsolutePath;
                if (!path.StartsWith("/api/v1/")) { Reply(res, 404, ""); return; }
                path = path.Substring("/api/v1/".Length).TrimEnd('/');

                if (path == "customers/me/endpoints" && req.HttpMethod == "GET")
                    Reply(res, 200, JsonConvert.SerializeObject(new { items = Endpoints.Select(e => new { type = e.Type, shortNumber = e.ShortNumber, name = e.Name, uri = EndpointUri(e) }) }));
                else if (path == "customers/me/calls" && req.HttpMethod == "POST")
                    PlaceCall(req, res);
                else if (path == "customers/me/calls" && req.HttpMethod == "GET")
                    ListCalls(req, res);
                else if (path == "customers/me/recordings" && req.HttpMethod == "GET")
                    ListRecordings(req, res);
                else if (path.StartsWith("customers/me/recordings/") && req.HttpMethod == "GET")
                    SendRecording(path.Substring("customers/me/recordings/".Length), res);
                else if (path == "stream" && req.HttpMethod == "GET")
                    Stream(res);
                else
                    Reply(res, 404, "");
            }
            catch (Exception)
            {
                try { Reply(res, 500, ""); } catch (Exception) { res.Abort(); }
            }
        }

        bool SignedIn(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic "))
                return false;
            string pair;
            try { pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim())); }
            catch (FormatException) { return false; }
            return pair == user + ":" + password;
        }

        void PlaceCall(HttpListenerRequest req, HttpListenerResponse res)
        {
            JObject body;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
                body = JObject.Parse(reader.ReadToEnd());
            string endpoint = (string)body["endpoint"], number = (string)body["number"];
            var from = Endpoints.FirstOrDefault(e => EndpointUri(e) == endpoint);
            if (from == null) { Reply(res, 400, ""); return; }
            lock (Placed) Placed.Add(new PlacedCall { Endpoint = endpoint, Number = number });

            var to = Endpoints.FirstOrDefault(e => e.ShortNumber == number);
            if (to != null)
                Send(JsonConvert.SerializeObject(new { @event = "incomingcall", endpoint = EndpointUri(to), callerNumber = from.ShortNumber, callerName = from.Name }));
            Reply(res, 201, "");
        }

        void ListCalls(HttpListenerRequest req, HttpListenerResponse res)
        {
            DateTime after = Time(req.QueryString["startedAfter"], DateTime.MinValue);
            DateTime before = Time(req.QueryString["startedBefore"], DateTime.MaxValue);
            var items = new JArray();
            foreach (var c in Calls.Where(c => c.Started > after && c.Started < before))
            {
                var item = new JObject();
                item["callId"] = c.CallId;
                item["linkedId"] = c.LinkedId;
                item["callStarted"] = c.Started.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
                item["callType"] = c.CallType;
                item["direction"] = c.Direction;
                if (c.From != null) item["from"] = c.From;    // a diverted leg has none
                item["to"] = c.To;
                item["duration"] = c.Duration;
                item["outcome"] = c.Outcome;
                item["links"] = new JObject(new JProperty("recordings", Url + "api/v1/customers/me/recordings?linkedId=" + Uri.EscapeDataString(c.LinkedId)));
                items.Add(item);
            }
            Reply(res, 200, new JObject(new JProperty("items", items)).ToString(Formatting.None));
        }

        static DateTime Time(string iso, DateTime none)
        {
            if (iso == null) return none;
            return DateTime.Parse(iso, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        void ListRecordings(HttpListenerRequest req, HttpListenerResponse res)
        {
            string linkedId = req.QueryString["linkedId"] ?? "";
            // A call with no recording gives an object without items.
            if (!Recordings.ContainsKey(linkedId))
                Reply(res, 200, "{}");
            else
                Reply(res, 200, JsonConvert.SerializeObject(new { items = new[] { new { uri = Url + "api/v1/customers/me/recordings/" + Uri.EscapeDataString(linkedId) } } }));
        }

        void SendRecording(string id, HttpListenerResponse res)
        {
            byte[] wav;
            if (!Recordings.TryGetValue(Uri.UnescapeDataString(id), out wav)) { Reply(res, 404, ""); return; }
            res.StatusCode = 200;
            res.ContentType = "audio/wav";
            res.ContentLength64 = wav.Length;
            res.OutputStream.Write(wav, 0, wav.Length);
            res.Close();
        }

        /// <summary>Keeps the response open and writes each event as a JSON object, until the client goes or the server stops.</summary>
        void Stream(HttpListenerResponse res)
        {
            var queue = new BlockingCollection<string>();
            res.StatusCode = 200;
            res.ContentType = "application/json";
            res.SendChunked = true;
            try
            {
                Write(res, "\r\n");
                lock (streams) streams.Add(queue);
                while (true)
                    Write(res, queue.Take(stop.Token) + "\r\n");
            }
            catch (Exception) { }
            finally
            {
                lock (streams) streams.Remove(queue);
                try { res.Abort(); } catch (Exception) { }
            }
        }

        void Send(string evt)
        {
            lock (streams)
                foreach (var queue in streams)
                    queue.Add(evt);
        }

        static void Write(HttpListenerResponse res, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            res.OutputStream.Write(bytes, 0, bytes.Length);
            res.OutputStream.Flush();
        }

        static void Reply(HttpListenerResponse res, int status, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            res.StatusCode = status;
            if (body != "") res.ContentType = "application/json";
            res.ContentLength64 = bytes.Length;
            res.OutputStream.Write(bytes, 0, bytes.Length);
            res.Close();
        }

        public void Dispose()
        {
            stop.Cancel();
            try { listener.Close(); } catch (Exception) { }
        }
    }
}
