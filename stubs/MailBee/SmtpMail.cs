// Stands in for MailBee.NET's SMTP classes used by 008 MelraRo's cSMTP. SmtpServer is a settings
// object and not licence-checked; Smtp refuses to be created, as no licence key is valid here.
using System;
using System.Collections.Generic;
using MailBee.Mime;
using MailBee.Proxy;
using MailBee.Security;

namespace MailBee.SmtpMail
{
    public class SmtpServer
    {
        public SmtpServer(string name, string accountName, string password)
        {
            Name = name;
            AccountName = accountName;
            Password = password;
        }

        public string Name { get; set; }
        public int Port { get; set; }
        public SslStartupMode SslMode { get; set; }
        public SecurityProtocol SslProtocol { get; set; }
        public string AccountName { get; set; }
        public string Password { get; set; }
        public AuthenticationMethods AuthMethods { get; set; }
        public AuthenticationOptions AuthOptions { get; set; }
        public ProxyServer Proxy { get; } = new ProxyServer();
    }

    public class Smtp
    {
        public Smtp()
        {
            Global.CheckLicense();
        }

        // Past the licence refusal: declared with the least that compiles.
        public List<SmtpServer> SmtpServers { get; } = new List<SmtpServer>();
        public MailMessage Message { get; set; }
#pragma warning disable CS0067
        public event SmtpMessageDataChunkSentEventHandler MessageDataChunkSent;
#pragma warning restore CS0067
        public void Send() => throw new NotSupportedException();
    }

    public class SmtpMessageDataChunkSentEventArgs : EventArgs
    {
        public long TotalBytesSent { get; }
        public long DataTotalLength { get; }
    }

    public delegate void SmtpMessageDataChunkSentEventHandler(object sender, SmtpMessageDataChunkSentEventArgs e);
}
