// Stands in for MailBee.NET's POP3 client used by 008 MelraRo's cPOP. Pop3 refuses to be created,
// as no licence key is valid here; its members past the refusal are declared with the least that
// compiles.
using System;
using MailBee.Mime;
using MailBee.Proxy;
using MailBee.Security;

namespace MailBee.Pop3Mail
{
    public class Pop3 : IDisposable
    {
        public Pop3()
        {
            Global.CheckLicense();
        }

        public Logger Log { get; }
#pragma warning disable CS0067
        public event LogNewEntryEventHandler LogNewEntry;
#pragma warning restore CS0067
        public int Timeout { get; set; }
        public ProxyServer Proxy { get; }
        public SslStartupMode SslMode { get; set; }
        public SecurityProtocol SslProtocol { get; set; }

        /// <summary>
        /// Every call from here on throws NotSupportedException, while the real client talks to a
        /// POP3 server.
        /// </summary>
        public IAsyncResult BeginConnect(string server, int port, bool flag, AsyncCallback callback, object state) => throw new NotSupportedException();
        public bool EndConnect() => throw new NotSupportedException();
        public bool Connect(string server, int port, bool flag) => throw new NotSupportedException();
        public bool StartTls() => throw new NotSupportedException();
        public IAsyncResult BeginLogin(string a, string b, string accountName, string password, AuthenticationMethods methods,
            AuthenticationOptions options, string c, AsyncCallback callback, object state) => throw new NotSupportedException();
        public bool EndLogin() => throw new NotSupportedException();
        public string[] GetMessageUids() => throw new NotSupportedException();
        public int GetMessageIndexFromUid(string uid) => throw new NotSupportedException();
        public IAsyncResult BeginDownloadMessage(int index, int lines, AsyncCallback callback, object state) => throw new NotSupportedException();
        public MailMessage EndDownloadMessage() => throw new NotSupportedException();
        public bool DeleteMessage(int index) => throw new NotSupportedException();
        public bool Disconnect() => throw new NotSupportedException();
        public void Dispose() { }
    }
}
