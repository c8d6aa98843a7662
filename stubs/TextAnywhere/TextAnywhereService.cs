// Stands in for the TextAnywhere SMS web service (namespace http://www.textapp.net/) that 011 PelroVo's
// Service proxy calls: TestSendSMS, SendSMS and GetCreditsLeft over SOAP 1.1 on 127.0.0.1 (HttpListener,
// a free port). It holds the accounts it is given, checks each call, takes one credit a 153-character
// part and keeps the messages it "sends" (nothing leaves this machine). Written from the callers only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace Stubs.TextAnywhere
{
    public class TextAnywhereService : IDisposable
    {
        public class Message
        {
            public long Id;
            public string Login, Originator, Destination, Body, ReplyData;
            public int ReplyMethod;
        }

        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Ns = "http://www.textapp.net/";
        const int PartLength = 153, MaxBody = 5 * PartLength;

        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, string> passwords = new Dictionary<string, string>();
        readonly Dictionary<string, int> credits = new Dictionary<string, int>();
        readonly List<Message> sent = new List<Message>();
        long nextId = 1000;

        /// <summary>Base address, e.g. "http://127.0.0.1:PORT/" (any path is served).</summary>
        public string Url { get; }

        public TextAnywhereService()
        {
            Url = LocalRedirect.StartOnFreePort(listener);
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void AddAccount(string login, string password, int creditsLeft)
        {
            lock (sent) { passwords[login] = password; credits[login] = creditsLeft; }
        }

        public int CreditsOf(string login) { lock (sent) return credits[login]; }

        public List<Message> Sent { get { lock (sent) return sent.ToList(); } }

        public void Dispose() { listener.Close(); }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; } // closed
                try { Answer(ctx); }
                catch (Exception) { ctx.Response.Abort(); }
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            XElement call;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                call = XDocument.Parse(reader.ReadToEnd()).Root.Element(Soap + "Body").Elements().First();
            Func<string, string> arg = name => (string)call.Element(Ns + name) ?? "";
            string op = call.Name.LocalName, result;
            lock (sent) result = Run(op, arg);

            XElement body = result == null
                ? new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", "Unknown method " + op))
                : new XElement(Ns + (op + "Response"), new XElement(Ns + (op + "Result"), result));
            var envelope = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body)));
            byte[] bytes = Encoding.UTF8.GetBytes(envelope.Declaration + envelope.ToString(SaveOptions.DisableFormatting));
            ctx.Response.StatusCode = result == null ? 500 : 200;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.OutputStream.Close();
        }

        // The service's answer string: "#code#" on error, "#code#\n<value>\n" on success; null for an unknown method.
        string Run(string op, Func<string, string> arg)
        {
            if (op != "TestSendSMS" && op != "SendSMS" && op != "GetCreditsLeft")
                return null;
            string login = arg("externalLogin");
            string password;
            if (!passwords.TryGetValue(login, out password) || password != arg("password"))
                return "#201#";
            if (op == "GetCreditsLeft")
                return "#0#\n" + credits[login] + "\n";

            int replyMethod;
            int.TryParse(arg("replyMethodID"), out replyMethod);
            string originator = arg("originator"), destination = arg("destinations"), text = arg("body"), replyData = arg("replyData");
            if (replyMethod == 2 && replyData == "")
                return "#308#";
            if (originator == "" && replyMethod != 2)
                return "#305#";
            if (replyMethod == 4 ? !Regex.IsMatch(originator, @"^\+?\d{7,15}$") : originator.Length > 11)
                return replyMethod == 4 ? "#360#" : "#332#";
            if (destination == "")
                return "#306#";
            if (!Regex.IsMatch(destination, @"^\+\d+$"))
                return "#361#";
            if (text == "")
                return "#307#";
            if (text.Length > MaxBody)
                return "#334#";
            // Every 153 characters make a part, even when the body is 154 to 160 characters long,
            // which a single GSM SMS of up to 160 characters would carry. For example, 160
            // characters gives (160 + 152) / 153 = 2 parts and takes 2 credits.
            int parts = (text.Length + PartLength - 1) / PartLength;
            if (credits[login] < parts)
                return "#204#";
            if (op == "TestSendSMS")
                return "#1#\n0\n";

            credits[login] -= parts;
            var m = new Message { Id = ++nextId, Login = login, Originator = originator, Destination = destination, Body = text, ReplyMethod = replyMethod, ReplyData = replyData };
            sent.Add(m);
            return "#1#\n" + m.Id + "\n";
        }
    }
}
