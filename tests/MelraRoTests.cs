/*
 * Tests the MelraRo mail helpers. They check that dragged messages are detected and saved from an
 * OutlookDrag data object, that cSMTP settings map onto the server object, and that send, connect
 * and UID calls report errors. Each test instance gets its own temporary directory, which Dispose
 * deletes with its contents.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MailBee;
using MailBee.Proxy;
using MailBee.Security;
using MelraRo;
using Stubs;
using Xunit;

public class MelraRoTests : IDisposable
{
    /// <summary>
    /// A GUID in the name keeps each test's directory separate.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "melrarotests_" + Guid.NewGuid().ToString("N"));

    public MelraRoTests() { Directory.CreateDirectory(dir); }
    public void Dispose() { Directory.Delete(dir, true); }

    static DragEventArgs Drop(IDataObject data) => new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);

    /// <summary>
    /// Builds two messages: one whose name has a non-ASCII character, and one of 10000 bytes with
    /// cycling byte values. offerWide chooses whether the wide or the ANSI file descriptor is
    /// offered.
    /// </summary>
    static OutlookDrag TwoMessages(bool offerWide = true) => new OutlookDrag(
        new[] { "Appointment Réunion.msg", "Invoice.msg" },
        new[] { Encoding.ASCII.GetBytes("first message"), Enumerable.Range(0, 10000).Select(i => (byte)i).ToArray() },
        offerWide);

    [Fact]
    public void OutlookDropIsDetectedOnlyWhenTheDragHoldsADescriptor()
    {
        // Detection needs the descriptor format, so plain text is rejected.
        Assert.True(cOutlookMsgHelper.IsDragDropFromOutlook(Drop(TwoMessages())));
        Assert.False(cOutlookMsgHelper.IsDragDropFromOutlook(Drop(new DataObject(DataFormats.Text, "just text"))));
    }

    [Fact]
    public void OutlookDropSavesEachMessageAsNumberedMsgFile()
    {
        var drag = TwoMessages();
        // Files are named by drop position, 0.msg and 1.msg, rather than by the message names, and
        // their bytes are copied exactly.
        var files = cOutlookMsgHelper.SaveMSGsFromOutlookDragDrop(Drop(drag), dir);

        Assert.Equal(new[] { Path.Combine(dir, "0.msg"), Path.Combine(dir, "1.msg") }, files);
        Assert.Equal("first message", File.ReadAllText(files[0]));
        Assert.Equal(Enumerable.Range(0, 10000).Select(i => (byte)i), File.ReadAllBytes(files[1]));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OutlookDropNamesAreReadFromWideOrAnsiDescriptor(bool offerWide)
    {
        // Both descriptor kinds yield the same names, including the accented character.
        var names = (string[])new OutlookDataObject(TwoMessages(offerWide)).GetData("FileGroupDescriptor");
        Assert.Equal(new[] { "Appointment Réunion.msg", "Invoice.msg" }, names);
    }

    [Fact]
    public void OutlookDataObjectPassesOtherFormatsThrough()
    {
        // Formats other than the descriptor pass through unchanged, and FileContents is null when
        // the wrapped data has none.
        Assert.Equal("just text", new OutlookDataObject(new DataObject(DataFormats.Text, "just text")).GetData(DataFormats.Text));
        Assert.Null(new OutlookDataObject(new DataObject(DataFormats.Text, "just text")).GetData("FileContents"));
    }

    [Theory]
    [InlineData(0, false, false, false, 25)]
    [InlineData(587, true, true, true, 587)]
    public void SmtpServerSettingsFollowPortAuthSslAndProxyRules(int port, bool auth, bool ssl, bool proxy, int expectedPort)
    {
        // Port 0 becomes 25. With auth off, the account name and password are blanked and no
        // authentication method is set. SSL selects on-connect mode instead of
        // STARTTLS-if-supported, and without SetupProxy the proxy has no name.
        var smtp = new cSMTP { Server = "mail.clinic.test", Port = port, AuthReq = auth, Username = "frontdesk", Password = "secret", UseSSL = ssl };
        if (proxy) smtp.SetupProxy("proxy.clinic.test", 1080, "pu", "pp", ProxyProtocol.Socks5);

        var server = smtp.MailBeeSMTP;

        Assert.Equal(expectedPort, server.Port);
        Assert.Equal(auth ? "frontdesk" : "", server.AccountName);
        Assert.Equal(auth ? "secret" : "", server.Password);
        Assert.Equal(auth ? AuthenticationMethods.Auto : AuthenticationMethods.None, server.AuthMethods);
        Assert.Equal(ssl ? SslStartupMode.OnConnect : SslStartupMode.UseStartTlsIfSupported, server.SslMode);
        Assert.Equal(proxy ? "proxy.clinic.test" : null, server.Proxy.Name);
        Assert.Equal(proxy ? ProxyProtocol.Socks5 : ProxyProtocol.None, server.Proxy.Protocol);
    }

    [Fact]
    public void SmtpSendReportsTheLicenceRefusal()
    {
        var att = Path.Combine(dir, "report.txt");
        File.WriteAllText(att, "x");
        // The send returns the failure as text, prefixed with the exception type name, instead of
        // throwing.
        var result = new cSMTP { Server = "mail.clinic.test" }
            .QuickSendPlainEmail("a@clinic.test", "A", "b@clinic.test", "B", "Subject", "Body", new[] { att });

        Assert.StartsWith("MailBeeLicenseException : ", result);
    }

    [Fact]
    public void PopConnectThrowsTheLicenceRefusal()
    {
        // Unlike the send, Connect lets the licence exception propagate.
        using (var pop = new cPOP { Server = "pop.clinic.test" })
            Assert.Throws<MailBeeLicenseException>(() => pop.Connect());
    }

    [Fact]
    public void PopUidsWhenNotConnectedReportErrorAndReturnEmpty()
    {
        // Without a connection, GetAllEmailUids returns an empty list, raises OnError and logs an
        // "Error" entry.
        var pop = new cPOP();
        string error = null, logType = null, logText = null;
        pop.OnError += (s, msg) => error = msg;
        pop.OnLogMessage += (s, type, text, comment) => { logType = type; logText = text; };

        Assert.Empty(pop.GetAllEmailUids());
        Assert.NotNull(error);
        Assert.Equal("Error", logType);
        Assert.Equal("Unable to get message UIDs from the server", logText);
    }
}
