/*
 * Tests the cSipcentric client against an in-process server object that holds endpoints, call
 * records, recordings and event streams. The constructor seeds that server and points the client's
 * base address at it. Each test gets its clients from Client, which connects them and records them
 * for cleanup. The tests cover connecting and choosing an extension, placing calls, merging and
 * date-filtering call history, downloading recordings, and the event listener's stream lifecycle.
 * Dispose tears down the clients, then the server, then the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuabeVo;
using Stubs;
using Xunit;

public class QuabeVoTests : IDisposable
{
    /// <summary>
    /// Account name and password must match what Client passes by default; the wrong-password test
    /// relies on a mismatch.
    /// </summary>
    readonly SipcentricServer server = new SipcentricServer("clinic", "s3cret");
    readonly List<cSipcentric> clients = new List<cSipcentric>();
    readonly string dir = Path.Combine(Path.GetTempPath(), "quabevo_" + Guid.NewGuid().ToString("N"));

    public QuabeVoTests()
    {
        // Only the phone and virtual endpoints become selectable extensions (201, 202, 203); the
        // queue at 600 is left out, as the first test checks.
        server.Endpoints.Add(new SipcentricServer.Endpoint { Id = 1, Type = "phone", ShortNumber = "201", Name = "Reception" });
        server.Endpoints.Add(new SipcentricServer.Endpoint { Id = 2, Type = "virtual", ShortNumber = "202", Name = "Front desk" });
        server.Endpoints.Add(new SipcentricServer.Endpoint { Id = 3, Type = "phone", ShortNumber = "203", Name = "Surgery" });
        server.Endpoints.Add(new SipcentricServer.Endpoint { Id = 9, Type = "queue", ShortNumber = "600", Name = "Queue" });
        // Must run before any Connect so that every request the client builds reaches the local
        // server's Url.
        LocalRedirect.Point("https://pbx.sipcentric.com/", server.Url);
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        foreach (var c in clients) c.Dispose();
        server.Dispose();
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// The client is added to the list before Connect, so it is disposed even when Connect throws.
    /// </summary>
    cSipcentric Client(int extension = 201, string password = "s3cret")
    {
        var sip = new cSipcentric();
        clients.Add(sip);
        sip.Connect("clinic", password, extension);
        return sip;
    }

    [Fact]
    public void ConnectListsPhoneAndVirtualExtensionsAndKeepsOrFallsBackToMyExtension()
    {
        var sip = Client(202);
        Assert.True(sip.IsConnected);
        Assert.Equal(new[] { 201, 202, 203 }, sip.Extensions.OrderBy(n => n));
        Assert.Equal(202, sip.MyExtension);
        // 600 exists on the server but is a queue, not one of Extensions, so it cannot be chosen.
        Assert.Throws<Exception>(() => sip.MyExtension = 600);

        // 555 is not an extension, so MyExtension falls back to 201.
        Assert.Equal(201, Client(555).MyExtension);
    }

    [Fact]
    public void ConnectWithWrongPasswordThrowsAndCallNeedsConnection()
    {
        var sip = new cSipcentric();
        clients.Add(sip);
        var err = Assert.Throws<Exception>(() => sip.Connect("clinic", "wrong", 201));
        Assert.Contains("401", err.Message);
        Assert.False(sip.IsConnected);
        Assert.Throws<Exception>(() => sip.Call("202"));
        Assert.Empty(server.Placed);
    }

    [Fact]
    public void CallReachesServerWithMyEndpointAndNumber()
    {
        var sip = Client(202);
        sip.Call("01632960123");
        var placed = Assert.Single(server.Placed);
        // The endpoint is addressed by its Id (2), not by its short number 202.
        Assert.Equal(server.Url + "api/v1/customers/me/endpoints/2", placed.Endpoint);
        Assert.Equal("01632960123", placed.Number);
    }

    void AddCall(string id, string linkedId, string started, string type, string direction, string from, string to, int secs)
    {
        server.Calls.Add(new SipcentricServer.CallRecord
        {
            CallId = id, LinkedId = linkedId, Started = DateTime.Parse(started, null, System.Globalization.DateTimeStyles.AdjustToUniversal),
            CallType = type, Direction = direction, From = from, To = to, Duration = secs, Outcome = "answered"
        });
    }

    /// <summary>
    /// c0 (20 Feb) and c5 (10 Mar) fall outside the 1–5 March range used below; c1, c2 and c3 share
    /// LinkedId c1 and form one diverted call; c4 is a plain local call.
    /// </summary>
    void AddHistory()
    {
        AddCall("c0", "c0", "2026-02-20T10:00:00Z", "external", "in", "01632960999", "201", 7);
        AddCall("c1", "c1", "2026-03-02T09:00:00Z", "external", "in", "01632960001", "0330100", 5);
        AddCall("c2", "c1", "2026-03-02T09:00:05Z", "external", "in", null, "202", 10);
        AddCall("c3", "c1", "2026-03-02T09:00:20Z", "external", "in", null, "203", 3725);
        AddCall("c4", "c4", "2026-03-02T11:00:00Z", "local", "out", "201", "202", 42);
        AddCall("c5", "c5", "2026-03-10T10:00:00Z", "external", "out", "201", "01632960002", 60);
    }

    [Fact]
    public void GetCallHistoryMergesDivertedCallsInTheDateRange()
    {
        AddHistory();
        var table = Client().GetCallHistory(new DateTime(2026, 3, 1), new DateTime(2026, 3, 5));

        Assert.False(table.Columns.Contains("linkedid"));
        Assert.False(table.Columns.Contains("is_original_incoming"));
        // c2 and c3 are folded into c1's row rather than listed, leaving two rows in start order.
        Assert.Equal(new[] { "c1", "c4" }, table.Rows.Cast<DataRow>().Select(r => (string)r["callid"]));

        var diverted = table.Rows[0];
        // The path is the first leg's caller followed by each leg's destination in start order; c2
        // and c3 have no From of their own.
        Assert.Equal("01632960001 --> 0330100 --> 202 --> 203", diverted["path"]);
        Assert.Equal("203", diverted["to"]);
        // secs is the last leg's 3725, not the 3740 total of all legs; 3725 s is 1 h 2 min 5 s,
        // hence "01:02:05".
        Assert.Equal(3725, diverted["secs"]);
        Assert.Equal("01:02:05", diverted["duration"]);
        // The row takes the first leg's start, shown in local time.
        Assert.Equal(new DateTime(2026, 3, 2, 9, 0, 0, DateTimeKind.Utc).ToLocalTime(), diverted["datetime"]);

        var plain = table.Rows[1];
        Assert.Equal("201 --> 202", plain["path"]);
        Assert.Equal("00:00:42", plain["duration"]);
        Assert.Equal("out", plain["direction"]);
    }

    [Fact]
    public void GetCallHistorySearchesTheLocalRangeTheCallerGives()
    {
        // In London summer time (UTC+1), a range sent unconverted would be an hour late.
        string tz = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", "Europe/London");
        TimeZoneInfo.ClearCachedData();
        try
        {
            // With BST the local range 4 May 00:00 to 6 May 00:00 is 3 May 23:00Z to 5 May 23:00Z,
            // so "early" (23:20Z on 3 May) is inside and "late" (23:30Z on 5 May) is outside;
            // unconverted, the result would be the reverse.
            AddCall("early", "early", "2026-05-03T23:20:00Z", "external", "in", "01632960001", "201", 5);
            AddCall("late", "late", "2026-05-05T23:30:00Z", "external", "in", "01632960002", "201", 5);
            var table = Client().GetCallHistory(new DateTime(2026, 5, 4), new DateTime(2026, 5, 6));
            Assert.Equal(new[] { "early" }, table.Rows.Cast<DataRow>().Select(r => (string)r["callid"]));
        }
        finally
        {
            // Restoring a null value removes TZ again, and clearing the cache makes local time
            // follow it.
            Environment.SetEnvironmentVariable("TZ", tz);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public void DownloadRecordingFollowsTheCallsLinkAndWritesTheWav()
    {
        AddHistory();
        var wav = new byte[3000];
        // A fixed seed gives the same bytes on every run.
        new Random(7).NextBytes(wav);
        server.Recordings["c1"] = wav;
        var sip = Client();
        var rows = sip.GetCallHistory(new DateTime(2026, 3, 1), new DateTime(2026, 3, 5)).Rows;

        string file = Path.Combine(dir, "call.wav");
        // rows[0] is the merged c1 call, whose recording link leads to the bytes stored under c1;
        // rows[1] is c4, which has none.
        sip.DownloadRecording((string)rows[0]["recording"], file);
        Assert.Equal(wav, File.ReadAllBytes(file));

        var err = Assert.Throws<Exception>(() => sip.DownloadRecording((string)rows[1]["recording"], Path.Combine(dir, "none.wav")));
        Assert.Equal("There is no recording associated with this call", err.Message);
    }

    static void WaitFor(Func<bool> done)
    {
        // Polls up to 200 times at 50 ms, about 10 s, then asserts the condition once more so a
        // timeout fails the test.
        for (int i = 0; i < 200 && !done(); i++) Thread.Sleep(50);
        Assert.True(done());
    }

    [Fact]
    public async Task ListenerRaisesOnGotEventOnlyForCallsToMyExtension()
    {
        var me = Client(201);
        var events = new List<cSipcentricEvent>();
        me.OnGotEvent += (s, e) => { lock (events) events.Add(e); };
        // A short timeout lets the worker's blocked read end soon after the test.
        me.ListenerTimeout = 5000;
        // Started off the test's synchronisation context, so the worker's events reach the thread pool.
        await Task.Run(() => me.StartListener());
        WaitFor(() => server.StreamCount == 1);
        // A restart leaves one stream: the old one is closed and raises nothing.
        await Task.Run(() => { me.StopListener(); me.StartListener(); });
        WaitFor(() => server.StreamCount == 2);    // the stand-in drops a closed stream at its next write
        // Other requests go through while the listener runs (Mono's pool can take 2-3 s to answer).
        Assert.True(Task.Run(() => me.GetCallHistory(DateTime.Today)).Wait(10000));

        var other = Client(202);
        // The call to 203 is not for extension 201 and must raise nothing; the call to 201 should
        // raise the one event.
        other.Call("203");
        other.Call("201");
        WaitFor(() => { lock (events) return events.Count > 0; });
        WaitFor(() => server.StreamCount == 1);    // writing the events found the old stream closed
        // Gives any extra event time to arrive before asserting there is exactly one.
        Thread.Sleep(300);

        var got = Assert.Single(events);
        Assert.Equal(eEventType.IncomingCall, got.EventType);
        Assert.Equal("202", got.CallerNumber);
        // The caller name comes from the endpoint list seeded in the constructor.
        Assert.Equal("Front desk", got.CallerName);
        Assert.True(me.IsListening);
    }

    [Fact]
    public async Task ListenerDropsWhenTheStreamGoesQuietPastListenerTimeout()
    {
        var me = Client();
        string dropped = null;
        me.OnListenerDropped += (s, msg) => dropped = msg;
        // No call is placed, so the stream stays quiet and after 1 s the listener drops and
        // reports why.
        me.ListenerTimeout = 1000;
        await Task.Run(() => me.StartListener());
        WaitFor(() => dropped != null);
        Assert.False(me.IsListening);

        // A stream that cannot be opened is a drop too.
        dropped = null;
        // With the server gone, opening the stream fails and must raise OnListenerDropped rather
        // than throw from StartListener.
        server.Dispose();
        await Task.Run(() => me.StartListener());
        WaitFor(() => dropped != null);
        Assert.False(me.IsListening);
    }
}
