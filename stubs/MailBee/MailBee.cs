// Stands in for the MailBee.NET mail library (no registry serves it): its licence check, the
// authentication enums and the log entry event that 008 MelraRo's cSMTP and cPOP use.
// The licence check stays in force: no key is valid here, so Smtp and Pop3 always refuse.
using System;

namespace MailBee
{
    public static class Global
    {
        /// <summary>The process-wide licence key the code sets before creating a mailer.</summary>
        public static string LicenseKey { get; set; }

        /// <summary>Refuses every key: no licence can be had for this stand-in.</summary>
        internal static void CheckLicense()
        {
            throw new MailBeeLicenseException(string.IsNullOrEmpty(LicenseKey)
                ? "No licence key is set."
                : "The licence key is not valid.");
        }
    }

    public class MailBeeLicenseException : Exception
    {
        public MailBeeLicenseException(string message) : base(message) { }
    }

    public enum AuthenticationMethods { None, Auto }

    public enum AuthenticationOptions { None }

    // Past the licence refusal: declared with the least that compiles.
    public class Logger
    {
        public bool Enabled { get; set; }
        public bool MemoryLog { get; set; }
    }

    public class LogEntry
    {
        public string MessageType { get; }
        public string MessageText { get; }
        public string MessageComment { get; }
    }

    public class LogNewEntryEventArgs : EventArgs
    {
        public LogEntry NewEntry { get; }
    }

    public delegate void LogNewEntryEventHandler(object sender, LogNewEntryEventArgs e);
}
