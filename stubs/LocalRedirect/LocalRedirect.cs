// Not the product's code and no outside library: plumbing for the stand-ins. The code names fixed
// https server addresses; Point(prefix, target) makes every WebRequest made for an address under that
// prefix go to the same path on a stand-in on this machine instead (the setting that points a run
// or a test at 127.0.0.1); StartOnFreePort starts a stand-in server there.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace Stubs
{
    public class LocalRedirect : IWebRequestCreate
    {
        static readonly Dictionary<string, string> targets = new Dictionary<string, string>();
        readonly string prefix;

        LocalRedirect(string prefix) { this.prefix = prefix; }

        /// <summary>Sends requests for addresses starting with prefix to target (e.g. "http://127.0.0.1:5000/").</summary>
        public static void Point(string prefix, string target)
        {
            lock (targets)
            {
                if (!targets.ContainsKey(prefix)) WebRequest.RegisterPrefix(prefix, new LocalRedirect(prefix));
                targets[prefix] = target;
            }
        }

        /// <summary>Starts a stand-in's listener on a free port of 127.0.0.1 and returns its base address.</summary>
        public static string StartOnFreePort(HttpListener listener)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(url);
            listener.Start();
            return url;
        }

        public WebRequest Create(Uri uri)
        {
            string target;
            lock (targets) target = targets[prefix];
            return WebRequest.CreateDefault(new Uri(target.TrimEnd('/') + "/" + uri.AbsoluteUri.Substring(prefix.Length)));
        }
    }
}
