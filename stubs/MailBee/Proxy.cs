// Stands in for MailBee.NET's proxy and security settings used by 008 MelraRo's cSMTP and cPOP.
namespace MailBee.Proxy
{
    public enum ProxyProtocol { None, Socks4, Socks5, Http }

    /// <summary>The proxy a connection goes through; an empty Name means none.</summary>
    public class ProxyServer
    {
        public string Name { get; set; }
        public int Port { get; set; }
        public string AccountName { get; set; }
        public string Password { get; set; }
        public ProxyProtocol Protocol { get; set; }
    }
}

namespace MailBee.Security
{
    public enum SslStartupMode { OnConnect, UseStartTlsIfSupported }

    public enum SecurityProtocol { Auto }
}
