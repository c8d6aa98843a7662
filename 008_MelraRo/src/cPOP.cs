/*
 * Wraps a MailBee Pop3 client to connect, log in and download messages asynchronously, and reports
 * each stage through events. Connect starts BeginConnect, Connect_Callback then starts BeginLogin,
 * and Login_Callback raises OnLoggedIn on success. DownloadEmails adds UIDs to a lock-guarded
 * queue. DownloadNext and Download_Callback then take one UID at a time until the queue empties or
 * Cancelled is set, and finally raise OnFinishedDownloading. Failures at every stage go through
 * ReportException to OnLogMessage and OnError.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using MailBee.Pop3Mail;

/// A simpler POP3 Email Downloader.  Async download

namespace MelraRo
{
    public class cPOP : IDisposable
    {
        public delegate void del_OnDownloadedMessage(object Sender, MailBee.Mime.MailMessage Msg );
        public delegate void del_OnLogMessage(object Sender, string LogType, string LogText, string LogComment);
        public delegate void del_OnError(object Sender, string ErrorMsg);

        public event EventHandler OnLoggedIn;
        public event del_OnDownloadedMessage OnDownloadedMessage;
        public event EventHandler OnFinishedDownloading;
        public event del_OnLogMessage OnLogMessage;
        public event del_OnError OnError;

        public string Server {get; set;}
        public string Username { get; set; }
        public string Password { get; set; }
        public int    Port { get; set; }
        public bool   UseSSL { get; set; }
        public int    Timeout { get; set; }
        public bool   Cancelled { get; set; }
        public MailBee.AuthenticationMethods AuthMethods { get; set; }
        public MailBee.AuthenticationOptions AuthOptions {get; set; }

        private string m_proxyServer = "";
        private string m_proxyUsername = "";
        private string m_proxyPassword = "";
        private int    m_proxyPort;
        private MailBee.Proxy.ProxyProtocol m_proxyProtocol;



        /// <summary>
        /// Created by Connect and disposed and nulled by Disconnect, so the UID, delete and
        /// download methods need a prior Connect.
        /// </summary>
        MailBee.Pop3Mail.Pop3 m_mbpop = null;
        /// <summary>
        /// Pending UIDs in download order; this queue is also the lock object that guards
        /// m_downloading.
        /// </summary>
        Queue<string> m_downloadUids = new Queue<string>();
        /// <summary>
        /// Set while a download chain runs, so a further DownloadEmails only queues its UIDs.
        /// </summary>
        bool m_downloading = false;

        /// <summary>
        /// Timeout is in seconds, and Port 0 means Connect picks the standard port.
        /// </summary>
        public cPOP()
        {
            MailBee.Global.LicenseKey = "YOUR-MAILBEE-LICENSE-KEY";

            Server = "";
            Username = "";
            Password = "";
            Port = 0;
            UseSSL = false;
            Timeout = 30;
            AuthMethods = MailBee.AuthenticationMethods.Auto;
            AuthOptions = MailBee.AuthenticationOptions.None;
            Cancelled = false;
        }

        public void Dispose()
        {
           Disconnect();
        }

        public void SetupProxy(string Server, int Port, string Username, string Password, MailBee.Proxy.ProxyProtocol Protocol)
        {
            m_proxyServer = Server;
            m_proxyPort = Port;
            m_proxyUsername = Username;
            m_proxyPassword = Password;
            m_proxyProtocol = Protocol;
        }

        /// <summary>
        /// Cancelled is reset and any earlier client disposed before a fresh one is built, so
        /// repeated calls start clean. The method returns at once, and the outcome arrives later as
        /// OnLoggedIn or OnError.
        /// </summary>
        public void Connect()
        {
            Cancelled = false;
            Disconnect();

            m_mbpop = new Pop3();

            m_mbpop.Log.Enabled = true;
            m_mbpop.Log.MemoryLog = true;

            m_mbpop.LogNewEntry += new MailBee.LogNewEntryEventHandler(m_pop_LogNewEntry);

            // MailBee takes the timeout in milliseconds, so the default 30 seconds becomes 30000.
            m_mbpop.Timeout = Timeout * 1000;


            // The proxy from SetupProxy is applied only when both a protocol other than None and a
            // server name were given.
            if (m_proxyProtocol != MailBee.Proxy.ProxyProtocol.None && m_proxyServer != "")
            {
                m_mbpop.Proxy.Name = m_proxyServer;
                m_mbpop.Proxy.Port = m_proxyPort;
                m_mbpop.Proxy.AccountName = m_proxyUsername;
                m_mbpop.Proxy.Password = m_proxyPassword;
                m_mbpop.Proxy.Protocol = m_proxyProtocol;
            }


            // A zero port is replaced and stored back into Port: 995 with UseSSL, 110 without it.
            // A non-zero port is kept as given.
            if (Port == 0)
                Port = (UseSSL ? 995 : 110);

            if (UseSSL == true)
            {
                m_mbpop.SslMode = MailBee.Security.SslStartupMode.OnConnect;
                m_mbpop.SslProtocol = MailBee.Security.SecurityProtocol.Auto;
            }
            else
            {
                m_mbpop.SslMode = MailBee.Security.SslStartupMode.UseStartTlsIfSupported;
                m_mbpop.SslProtocol = MailBee.Security.SecurityProtocol.Auto;
            }
   


            m_mbpop.BeginConnect(Server,Port,true, new AsyncCallback(Connect_Callback), null);

        }

        private void TryReconnect()
        {
            try
            {
                m_mbpop.Disconnect();
            }
            catch (Exception)
            {
            }

            if (UseSSL)
                m_mbpop.StartTls();

            m_mbpop.Connect(Server, Port, true);
        }

        /// <summary>
        /// Disconnect errors are swallowed so the log handler is still detached and the client
        /// disposed; with no client the call does nothing.
        /// </summary>
        public void Disconnect()
        {
            if (m_mbpop != null)
            {
                try
                {
                    m_mbpop.Disconnect();
                }
                catch (Exception)
                {
                }

                m_mbpop.LogNewEntry -= new MailBee.LogNewEntryEventHandler(m_pop_LogNewEntry);

                m_mbpop.Dispose();
                m_mbpop = null;
            }
        }

        /// <summary>
        /// Returns an empty array instead of throwing when the server call fails, including before
        /// Connect, and reports the failure through the error events.
        /// </summary>
        public string[] GetAllEmailUids()
        {
            try
            {
                return m_mbpop.GetMessageUids();
            }
            catch (Exception E)
            {
                ReportException("Unable to get message UIDs from the server", E);

                return new string[0];
            }
        }

        /// <summary>
        /// UIDs already queued are skipped. If a chain is running, it picks up the new UIDs and
        /// this call returns; otherwise the flag is set inside the lock so only one caller starts
        /// DownloadNext. Example: while A is queued and downloading runs, passing [A, B] adds only
        /// B and returns.
        /// </summary>
        public void DownloadEmails(List<string> Uids)
        {
            lock (m_downloadUids)
            {
                foreach (string Uid in Uids)
                {
                    if (!m_downloadUids.Contains(Uid))
                    {
                        m_downloadUids.Enqueue(Uid);
                    }
                }

                if (m_downloading)
                    return;
                m_downloading = true;
            }

            DownloadNext();
        }

        public bool DeleteEmail(int IndexOnServer)
        {
            return m_mbpop.DeleteMessage(IndexOnServer);
        }

        /// <summary>
        /// The UID is first resolved to the server's message index, which is what DeleteMessage
        /// takes.
        /// </summary>
        public bool DeleteEmail(string Uid)
        {
            return m_mbpop.DeleteMessage(m_mbpop.GetMessageIndexFromUid(Uid));
        }


        /// <summary>
        /// Runs when BeginConnect completes. A connect error thrown by EndConnect skips the login
        /// step and is reported instead.
        /// </summary>
        private void Connect_Callback(IAsyncResult res)
        {
            try
            {
                m_mbpop.EndConnect();

                m_mbpop.BeginLogin(null, null, Username, Password, AuthMethods, AuthOptions, null, new AsyncCallback(Login_Callback), null);
            }
            catch (Exception E)
            {
                ReportException("Unable to connect to mail server", E);
            }
        }

        /// <summary>
        /// OnLoggedIn is raised outside the try, so an exception from a handler is not reported as
        /// a login failure.
        /// </summary>
        private void Login_Callback(IAsyncResult res)
        {
            bool LoginErrorFree = true;

            try
            {
                m_mbpop.EndLogin();
            }
            catch (Exception E)
            {
                LoginErrorFree = false;

                ReportException("Unable to login to mail server", E);
            }

            if (LoginErrorFree && OnLoggedIn != null)
                OnLoggedIn(this, new EventArgs());
        }

        /// <summary>
        /// OnLogMessage gets the text plus the exception type and message under the "Error" type,
        /// while OnError gets only the message.
        /// </summary>
        private void ReportException(string ErrorText, Exception E)
        {
            if (OnLogMessage != null)
                OnLogMessage(this, "Error", ErrorText, E.GetType().ToString() + " : " + E.Message);

            if (OnError != null)
                OnError(this, E.Message);
        }

        /// <summary>
        /// Under the lock, m_downloading is set to the same value as the decision to continue, so
        /// stopping clears the flag and a later DownloadEmails restarts the chain. Example: if
        /// Cancelled is set while three UIDs wait, the chain stops after the current download, the
        /// three stay queued, and OnFinishedDownloading is raised.
        /// </summary>
        private void DownloadNext()
        {
            string uid = null;
            bool next;
            lock (m_downloadUids)
            {
                next = m_downloading = m_downloadUids.Count > 0 && Cancelled == false;
                if (next)
                    uid = m_downloadUids.Dequeue();
            }

            if (!next)
            {
                if (OnFinishedDownloading != null)
                    OnFinishedDownloading(this, new EventArgs());

                return;
            }

            try
            {
                // The UID is dequeued before lookup, so a UID that fails is not retried. After a
                // failure here no further download starts until DownloadEmails is called again,
                // and OnFinishedDownloading is not raised.
                int thisIndex = m_mbpop.GetMessageIndexFromUid(uid);

                m_mbpop.BeginDownloadMessage(thisIndex, -1, new AsyncCallback(Download_Callback), null);
            }
            catch (Exception E)
            {
                lock (m_downloadUids)
                    m_downloading = false;
                ReportException(E.Message, E);
            }
        }

        /// <summary>
        /// A failed download is reported but still falls through to DownloadNext, so one bad
        /// message does not halt the rest of the queue; OnDownloadedMessage fires only for a
        /// non-null result.
        /// </summary>
        private void Download_Callback(IAsyncResult res)
        {
            MailBee.Mime.MailMessage m = null;

            try
            {
                m = m_mbpop.EndDownloadMessage();
            }
            catch (Exception E)
            {
                ReportException("Download failed - perhaps try increasing the timeout value?", E);
            }

            if (m != null && OnDownloadedMessage != null)
                OnDownloadedMessage(this, m);

            DownloadNext();
        }

        /// <summary>
        /// Forwards each MailBee log entry to OnLogMessage, with the entry's message type name as
        /// LogType.
        /// </summary>
        private void m_pop_LogNewEntry(object sender, MailBee.LogNewEntryEventArgs e)
        {
            if (OnLogMessage != null)
                OnLogMessage(this,e.NewEntry.MessageType.ToString(), e.NewEntry.MessageText, e.NewEntry.MessageComment);

        }

    }

}
