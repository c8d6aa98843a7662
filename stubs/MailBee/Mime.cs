// Stands in for MailBee.NET's message classes used by 008 MelraRo's cSMTP and cPOP. These are
// settings objects, built before any mailer and not licence-checked.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace MailBee.Mime
{
    public class EmailAddress
    {
        public EmailAddress(string email, string displayName)
        {
            Email = email;
            DisplayName = displayName;
        }

        public string Email { get; set; }
        public string DisplayName { get; set; }
    }

    public class EmailAddressCollection : List<EmailAddress>
    {
        public void Add(string email, string displayName) => Add(new EmailAddress(email, displayName));
    }

    public class Attachment
    {
        public string Name { get; set; }
        public byte[] Data { get; set; }
    }

    public class AttachmentCollection : List<Attachment>
    {
        /// <summary>Reads the file now; a missing file throws.</summary>
        public void Add(string path) => Add(new Attachment { Name = Path.GetFileName(path), Data = File.ReadAllBytes(path) });
    }

    public class MailMessage
    {
        public EmailAddress From { get; set; }
        public EmailAddressCollection To { get; } = new EmailAddressCollection();
        public string Subject { get; set; }
        public string BodyPlainText { get; set; }
        public string BodyHtmlText { get; set; }
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();

        /// <summary>Sets BodyPlainText to the HTML body's text: line breaks kept, tags dropped, entities decoded.</summary>
        public void MakePlainBodyFromHtmlBody()
        {
            string text = Regex.Replace(BodyHtmlText ?? "", @"<br\s*/?>|</p\s*>", "\r\n", RegexOptions.IgnoreCase);
            BodyPlainText = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
        }
    }
}
