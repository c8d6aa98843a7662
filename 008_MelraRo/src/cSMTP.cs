/*
 * Sends mail through MailBee's SMTP client and raises a percentage progress event while message
 * data goes out. The MailBeeSMTP property builds the SmtpServer on first read and caches it, so
 * the server, port, credentials, UseSSL and proxy settings must be set before the first send;
 * later changes are not picked up. SendMailMessage builds a new Smtp on each call and lets
 * failures throw. The QuickSend methods build a message, send it, and return any exception as a
 * string.
 */
using System;
using System.Windows;
using MailBee.Mime;

// A simpler SMTP Email Sender

namespace MelraRo
{
    public class cSMTP
    {
        public delegate void del_OnSendProgress(object Sender, int PercentProgress);
        public event del_OnSendProgress OnSendProgress;

        public string Server { get; set; }
        public int Port { get; set; }

        public bool AuthReq { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public bool UseSSL { get; set; }

        private string m_proxyServer = "";
        private string m_proxyUsername = "";
        private string m_proxyPassword = "";
        private int    m_proxyPort;
        private MailBee.Proxy.ProxyProtocol m_proxyProtocol;

        private MailBee.SmtpMail.SmtpServer m_mailBeeSMTP;


        

        /// <summary>
        /// Port 0 means 25 when the server object is built, and UseSSL starts false.
        /// </summary>
        public cSMTP()
        {
            MailBee.Global.LicenseKey = "YOUR-MAILBEE-LICENSE-KEY";

            Server = "";
            Port = 0;

            AuthReq = false;
            Username = "";
            Password = "";
        }

        public void SetupProxy(string Server, int Port, string Username, string Password, MailBee.Proxy.ProxyProtocol Protocol)
        {
            m_proxyServer = Server;
            m_proxyPort = Port;
            m_proxyUsername = Username;
            m_proxyPassword = Password;
            m_proxyProtocol = Protocol;
        }

        public MailBee.SmtpMail.SmtpServer MailBeeSMTP
        {
            get
            {
                if (m_mailBeeSMTP != null) return m_mailBeeSMTP;

                m_mailBeeSMTP = new MailBee.SmtpMail.SmtpServer(Server, Username, Password);
                m_mailBeeSMTP.Port = (Port == 0 ? 25 : Port);
                m_mailBeeSMTP.SslMode = MailBee.Security.SslStartupMode.UseStartTlsIfSupported;


                // Without AuthReq, the credentials passed to the SmtpServer constructor are
                // cleared and authentication is turned off. With AuthReq they are set again and
                // the method is negotiated automatically.
                if (!AuthReq)
                {
                    m_mailBeeSMTP.AccountName = "";
                    m_mailBeeSMTP.Password = "";
                    m_mailBeeSMTP.AuthMethods = MailBee.AuthenticationMethods.None;
                    m_mailBeeSMTP.AuthOptions = MailBee.AuthenticationOptions.None;
                }
                else
                {
                    m_mailBeeSMTP.AccountName = Username;
                    m_mailBeeSMTP.Password = Password;
                    m_mailBeeSMTP.AuthMethods = MailBee.AuthenticationMethods.Auto;
                    m_mailBeeSMTP.AuthOptions = MailBee.AuthenticationOptions.None; 
                }

                // Unlike cPOP, the proxy is applied whenever a proxy server name is set, whatever
                // the protocol value.
                if (m_proxyServer != "")
                {
                    m_mailBeeSMTP.Proxy.Name = m_proxyServer;
                    m_mailBeeSMTP.Proxy.Port = m_proxyPort;
                    m_mailBeeSMTP.Proxy.AccountName = m_proxyUsername;
                    m_mailBeeSMTP.Proxy.Password = m_proxyPassword;
                    m_mailBeeSMTP.Proxy.Protocol = m_proxyProtocol;
                }

  
                if (UseSSL)
                {
                     m_mailBeeSMTP.SslMode = MailBee.Security.SslStartupMode.OnConnect;
                     m_mailBeeSMTP.SslProtocol = MailBee.Security.SecurityProtocol.Auto;
                }
                else
                {
                     m_mailBeeSMTP.SslMode = MailBee.Security.SslStartupMode.UseStartTlsIfSupported;
                     m_mailBeeSMTP.SslProtocol = MailBee.Security.SecurityProtocol.Auto;
                }

                

                return m_mailBeeSMTP;
            }
        }

        /// <summary>
        /// Progress is bytes sent over total length as a percentage, truncated to an int and capped
        /// at 100. Example: 1500 of 4000 bytes gives 37.5, reported as 37.
        /// </summary>
        private void msg_MessageDataChunkSent(object sender, MailBee.SmtpMail.SmtpMessageDataChunkSentEventArgs e)
        {
            if (OnSendProgress != null)
            {
                float perc = ((float)e.TotalBytesSent / (float)e.DataTotalLength)*100.0f;
                OnSendProgress(this, Math.Min((int)perc, 100));
            }
        }

        /// <summary>
        /// Each call attaches the cached server to a new Smtp and sends synchronously; exceptions
        /// from Send reach the caller.
        /// </summary>
        public void SendMailMessage(MailBee.Mime.MailMessage MsgToSend)
        {
            MailBee.SmtpMail.Smtp mailer = new MailBee.SmtpMail.Smtp();
            mailer.SmtpServers.Add(MailBeeSMTP);
            mailer.Message = MsgToSend;

            mailer.MessageDataChunkSent += new MailBee.SmtpMail.SmtpMessageDataChunkSentEventHandler(msg_MessageDataChunkSent);

            mailer.Send();
        }

        /// <summary>
        /// Returns an empty string on success, or "TypeName : message" on failure. Exceptions
        /// raised while building the message, such as when adding attachments, happen before the
        /// try and still propagate.
        /// </summary>
        public string QuickSendPlainEmail(string SenderEmail, string SenderName, string ToEmail, string ToName, string Subject, string BodyPlainText, string[] AttFiles)
        {
            MailBee.Mime.MailMessage msg = new MailBee.Mime.MailMessage();

            msg.From = new MailBee.Mime.EmailAddress(SenderEmail, SenderName);

            msg.To.Add(ToEmail, ToName);

            msg.Subject = Subject;

            msg.BodyPlainText = BodyPlainText;

            if (AttFiles != null && AttFiles.Length > 0)
            {
                foreach (string Att in AttFiles)
                {
                    msg.Attachments.Add(Att);
                }
            }

            try
            {
                SendMailMessage(msg);

                return "";
            }
            catch(Exception E)
            {
                return E.GetType().Name + " : " + E.Message;
            }
        }

        public string QuickSendHTMLEmail(string SenderEmail, string SenderName, string ToEmail, string ToName, string Subject, string BodyHTMLText,string[] AttFiles)
        {
            MailBee.Mime.MailMessage msg = new MailBee.Mime.MailMessage();

            msg.From = new MailBee.Mime.EmailAddress(SenderEmail, SenderName);
            msg.To.Add(ToEmail, ToName);
            msg.Subject = Subject;

            msg.BodyHtmlText = BodyHTMLText;
            // Also generates a plain-text body from the HTML, so the message carries both forms.
            msg.MakePlainBodyFromHtmlBody();

            if (AttFiles != null && AttFiles.Length > 0)
            {
                foreach (string Att in AttFiles)
                {
                    msg.Attachments.Add(Att);
                }
            }


            try
            {
                SendMailMessage(msg);

                return "";
            }
            catch (Exception E)
            {
                return E.GetType().Name + " : " + E.Message;
            }
        }
    }
}
