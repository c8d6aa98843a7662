/*
 * Exercises the AlneMex calendar code against the in-process calendar server from Stubs. Each
 * calendar test opens a fresh account through NewAccount, writes events with CreateGoogleEvent and
 * reads them back with FindEvents. Ev and All build and unpack events, and EventTable builds a
 * DataTable whose columns match the fields that WriteToDataRow and ReadFromDataRow are expected to
 * map. The last tests feed cEventCollection.SyncWithGoogleCollection a local collection and a
 * fetched calendar collection, then check the EventState each side is given: CreateNeeded,
 * UpdatedNeeded, DeleteNeeded or None.
 */
using System;
using System.Data;
using System.Linq;
using AlneMex;
using Stubs;
using Xunit;

public class AlneMexTests
{
    // Each test signs in to its own account on the in-process calendar server.
    static cGoogleCalendar NewAccount(out string account)
    {
        // A fresh Guid in "N" form (32 hex digits, no hyphens) makes the account name unique on
        // each call, so tests sharing the static CalendarServer do not meet each other's events.
        account = "clinic-" + Guid.NewGuid().ToString("N") + "@example.org";
        // Adds a second calendar named Rooms; the first test expects the account's own calendar
        // listed first and Rooms after it.
        CalendarServer.AddCalendar(account, "Rooms");
        return new cGoogleCalendar(account, "secret", "AlneMexTests");
    }

    /// <summary>
    /// Builds a bare event whose finish is the given number of hours after start; 0 hours gives a
    /// zero-length event, which the all-day ToString case uses.
    /// </summary>
    static cEvent Ev(long id, string description, DateTime start, int hours)
    {
        cEvent e = new cEvent();
        e.id = id;
        e.description = description;
        e.start = start;
        e.finish = start.AddHours(hours);
        return e;
    }

    /// <summary>
    /// Casts each element to cEvent so that xUnit asserts can count, filter and compare the
    /// collection.
    /// </summary>
    static cEvent[] All(cEventCollection c) => c.Cast<cEvent>().ToArray();

    [Fact]
    public void AccountListsCalendarsAfterSignInAndSelectsOnlyKnownOnes()
    {
        string account;
        cGoogleCalendar cal = NewAccount(out account);
        // Right after sign-in the list holds the account's own calendar and then Rooms, and the
        // account's own calendar is selected.
        Assert.Equal(new[] { account, "Rooms" }, cal.Calendars);
        Assert.Equal(account, cal.SelCalendar);

        // An event written while Rooms is selected is found only while Rooms is selected, so
        // FindEvents is expected to read the selected calendar alone.
        cal.SelCalendar = "Rooms";
        cal.CreateGoogleEvent(Ev(1, "room booking", new DateTime(2024, 3, 4, 9, 0, 0), 1));
        Assert.Single(All(cal.FindEvents()));
        cal.SelCalendar = account;
        Assert.Empty(All(cal.FindEvents()));

        // Selecting an unknown calendar is expected to throw an Exception that names it and to
        // leave the previous selection in place.
        Exception ex = Assert.Throws<Exception>(() => cal.SelCalendar = "Nowhere");
        Assert.Contains("Nowhere", ex.Message);
        Assert.Equal(account, cal.SelCalendar);
    }

    [Fact]
    public void CreateGoogleEventThenFindEventsReadsItBackWithExtendedProperties()
    {
        string account;
        cGoogleCalendar cal = NewAccount(out account);
        // sess_id is set to 0 below and must come back as 0, while apptype_id, never set, must
        // come back null.
        cEvent e = Ev(42, "Check-up", new DateTime(2024, 3, 4, 9, 30, 0), 1);
        e.notes = "bring x-rays";
        e.location = "Room 2";
        e.outlook_entry_id = "OL-1";
        e.autodescription = true;
        e.patientname = "Ann Smith";
        e.per_id = 7;
        e.staff_id = 3;
        e.sess_id = 0;
        // Creating the event is expected to store the calendar's id on the passed object itself.
        cal.CreateGoogleEvent(e);
        Assert.False(string.IsNullOrEmpty(e.google_entry_id));

        cEvent got = Assert.Single(All(cal.FindEvents()));
        Assert.Equal(e.google_entry_id, got.google_entry_id);
        // InSyncWith is the overall comparison; the fields after it are also asserted one by one.
        Assert.True(got.InSyncWith(e));
        Assert.Equal(42, got.id);
        Assert.Equal("Room 2", got.location);
        Assert.True(got.autodescription);
        Assert.Equal(7, got.per_id);
        Assert.Equal(0, got.sess_id);
        Assert.Null(got.apptype_id);
        // The read-back update time must be filled in from the calendar, so it has to differ from
        // 1 January 1900.
        Assert.NotEqual(new DateTime(1900, 1, 1), got.updatedon);
    }

    [Fact]
    public void FindEventsByDateRangeExtendedPropertyAndTextKeepOnlyMatching()
    {
        string account;
        cGoogleCalendar cal = NewAccount(out account);
        DateTime day = new DateTime(2024, 5, 10);
        cal.CreateGoogleEvent(Ev(1, "Early filling", day.AddHours(8), 1));     // 08-09
        cal.CreateGoogleEvent(Ev(2, "Long surgery", day.AddHours(9), 3));      // 09-12
        cal.CreateGoogleEvent(Ev(3, "Next day clean", day.AddDays(1).AddHours(9), 1));
        cEvent noted = Ev(4, "Review", day.AddHours(14), 1);
        noted.notes = "surgery follow-up";
        cal.CreateGoogleEvent(noted);

        Func<cEventCollection, long[]> ids = c => All(c).Select(x => x.id).OrderBy(x => x).ToArray();
        // The window 10:00-11:00 overlaps only event 2, which runs 09:00-12:00.
        Assert.Equal(new long[] { 2 }, ids(cal.FindEvents(day.AddHours(10), day.AddHours(11))));
        // The window 08:30-09:30 overlaps event 1 (08:00-09:00) and event 2 without containing
        // either, so overlap is what is expected to count.
        Assert.Equal(new long[] { 1, 2 }, ids(cal.FindEvents(day.AddHours(8).AddMinutes(30), day.AddHours(9).AddMinutes(30))));
        // The whole of 10 May catches 1, 2 and 4 but not 3, which starts at 09:00 on 11 May, after
        // the window ends at midnight.
        Assert.Equal(new long[] { 1, 2, 4 }, ids(cal.FindEvents(day, day.AddDays(1))));
        // Searches by the extended property AlneMex::id with the id as text; the value 9 matches
        // nothing and must give an empty collection.
        Assert.Equal(new long[] { 3 }, ids(cal.FindEvents("AlneMex::id", "3")));
        Assert.Empty(All(cal.FindEvents("AlneMex::id", "9")));
        // Text search: surgery matches event 2 through its description and event 4 only through
        // its notes; null start and finish set no date limit.
        Assert.Equal(new long[] { 2, 4 }, ids(cal.FindEvents("surgery", null, null, "", "")));
        // With a start of 13:00, event 2 (ending at 12:00) drops out and only event 4
        // (14:00-15:00) is left.
        Assert.Equal(new long[] { 4 }, ids(cal.FindEvents("surgery", day.AddHours(13), null, "", "")));
        Assert.Equal(new long[] { 1, 2, 3, 4 }, ids(cal.FindEvents()));
    }

    [Fact]
    public void UpdateGoogleEventChangesStoredEventAndEmptyLocationRemovesLocations()
    {
        string account;
        cGoogleCalendar cal = NewAccount(out account);
        cEvent e = Ev(5, "Hygienist", new DateTime(2024, 6, 1, 10, 0, 0), 1);
        e.location = "Room 1";
        cal.CreateGoogleEvent(e);
        // Kept to check afterwards that the update time does not go backwards.
        DateTime firstUpdated = Assert.Single(All(cal.FindEvents())).updatedon;

        e.description = "Hygienist (moved)";
        // The 10:00 start moved by two hours gives the 12:00 asserted below.
        e.start = e.start.AddHours(2);
        e.finish = e.finish.AddHours(2);
        // An empty location is expected to leave the stored entry with no Locations at all, yet to
        // read back as an empty string.
        e.location = "";
        e.staff_id = 11;
        e.GEventEntry = null;   // fetched again by its id
        cal.UpdateGoogleEvent(e);

        cEvent got = Assert.Single(All(cal.FindEvents()));
        Assert.Equal("Hygienist (moved)", got.description);
        Assert.Equal(new DateTime(2024, 6, 1, 12, 0, 0), got.start);
        Assert.Equal(11, got.staff_id);
        Assert.Equal("", got.location);
        Assert.Empty(got.GEventEntry.Locations);
        // Exactly one Times entry is expected, so moving the event must replace its old time
        // rather than add a second.
        Assert.Single(got.GEventEntry.Times);
        // Equal times are allowed, since both writes may fall on the same clock value.
        Assert.True(got.updatedon >= firstUpdated);
        Assert.True(got.InSyncWith(e));
    }

    [Fact]
    public void DeleteGoogleEventRemovesItFromTheCalendar()
    {
        string account;
        cGoogleCalendar cal = NewAccount(out account);
        cEvent keep = Ev(1, "Keep", new DateTime(2024, 7, 1, 9, 0, 0), 1);
        cEvent gone = Ev(2, "Gone", new DateTime(2024, 7, 1, 11, 0, 0), 1);
        cal.CreateGoogleEvent(keep);
        cal.CreateGoogleEvent(gone);
        // With GEventEntry cleared, the delete has only google_entry_id to go on.
        gone.GEventEntry = null;
        cal.DeleteGoogleEvent(gone);
        Assert.Equal(new long[] { 1 }, All(cal.FindEvents()).Select(x => x.id).ToArray());
        // After the delete, FindGoogleEvent is expected to return null for that id rather than
        // throw.
        Assert.Null(cal.FindGoogleEvent(gone.google_entry_id));
    }

    [Fact]
    public void UpdateOrDeleteOfEventNeverPushedThrows()
    {
        string account;
        cGoogleCalendar cal = NewAccount(out account);
        cEvent e = Ev(1, "Local only", new DateTime(2024, 7, 1, 9, 0, 0), 1);
        // An event never pushed has no google_entry_id; update and delete are both expected to
        // throw an Exception whose message names that field.
        Assert.Contains("google_entry_id", Assert.Throws<Exception>(() => cal.UpdateGoogleEvent(e)).Message);
        Assert.Contains("google_entry_id", Assert.Throws<Exception>(() => cal.DeleteGoogleEvent(e)).Message);
        // An id the calendar does not hold is expected to fail with a message containing "not
        // found".
        e.google_entry_id = "no-such-event";
        Assert.Contains("not found", Assert.Throws<Exception>(() => cal.UpdateGoogleEvent(e)).Message);
    }

    [Fact]
    public void FindEventsSkipsRecurringEvents()
    {
        string account;
        cGoogleCalendar cal = NewAccount(out account);
        cEvent weekly = Ev(1, "Weekly staff meeting", new DateTime(2024, 8, 5, 8, 0, 0), 1);
        cal.CreateGoogleEvent(weekly);
        cal.CreateGoogleEvent(Ev(2, "One-off", new DateTime(2024, 8, 5, 10, 0, 0), 1));
        // The recurrence is set on the stored entry and saved with Update, so the event becomes
        // recurring after creation and FindEvents is then expected to leave it out.
        weekly.GEventEntry.Recurrence = new Google.GData.Extensions.Recurrence { Value = "RRULE:FREQ=WEEKLY" };
        weekly.GEventEntry.Update();
        Assert.Equal(new long[] { 2 }, All(cal.FindEvents()).Select(x => x.id).ToArray());
    }

    /// <summary>
    /// Column names and types mirror the cEvent fields: ids as long, flags as bool, times as
    /// DateTime and EventState as the enum type itself.
    /// </summary>
    static DataTable EventTable()
    {
        DataTable t = new DataTable("events");
        t.Columns.Add("id", typeof(long));
        foreach (string s in new[] { "outlook_entry_id", "google_entry_id", "description", "notes", "patientname", "location" })
            t.Columns.Add(s, typeof(string));
        foreach (string b in new[] { "allday", "autodescription" }) t.Columns.Add(b, typeof(bool));
        foreach (string d in new[] { "start", "finish", "updatedon" }) t.Columns.Add(d, typeof(DateTime));
        foreach (string n in new[] { "per_id", "staff_id", "apptype_id", "appstatus_id", "clinic_id", "room_id", "sess_id" })
            t.Columns.Add(n, typeof(long));
        t.Columns.Add("EventState", typeof(eEventState));
        return t;
    }

    [Fact]
    public void DataRowRoundTripKeepsEveryMappedColumnWithNullIdsAsDBNull()
    {
        DataTable t = EventTable();
        cEvent e = Ev(12, "Crown fit", new DateTime(2024, 9, 2, 14, 0, 0), 2);
        e.outlook_entry_id = "OL-9"; e.google_entry_id = "G-9"; e.notes = "n"; e.patientname = "Bo";
        e.location = "Room 3"; e.allday = true; e.autodescription = true; e.updatedon = new DateTime(2024, 9, 1);
        e.EventState = eEventState.UpdatedNeeded;
        e.per_id = 1; e.staff_id = 2; e.apptype_id = 3; e.clinic_id = 5; e.sess_id = 7;
        DataRow row = t.NewRow();
        e.WriteToDataRow(row);
        // appstatus_id and room_id were never set, so they are expected as DBNull, while the set
        // clinic_id is stored as the long 5.
        Assert.Equal(DBNull.Value, row["appstatus_id"]);
        Assert.Equal(DBNull.Value, row["room_id"]);
        Assert.Equal(5L, row["clinic_id"]);

        // Reading the row into a blank event must restore the unset ids as null; updatedon and
        // EventState are checked on their own besides InSyncWith.
        cEvent back = new cEvent();
        back.ReadFromDataRow(row);
        Assert.True(back.InSyncWith(e));
        Assert.Equal(e.updatedon, back.updatedon);
        Assert.Equal(eEventState.UpdatedNeeded, back.EventState);
        Assert.Null(back.appstatus_id);
        Assert.Null(back.room_id);
        Assert.Equal(7, back.sess_id);
    }

    [Fact]
    public void ToStringShowsTimedAndAllDayEvents()
    {
        DateTime s = new DateTime(2024, 3, 4, 9, 0, 0);
        cEvent timed = Ev(1, "Check-up", s, 1);
        // A timed event within one day shows date, start time, a dash, end time, a colon and the
        // description; the expected text is built with the same short-format calls, so it follows
        // the current culture.
        Assert.Equal(s.ToShortDateString() + " " + s.ToShortTimeString() + "-" + s.AddHours(1).ToShortTimeString() + ": Check-up", timed.ToString());
        // An all-day event is built on the date alone with zero hours and shows "All Day" in place
        // of times.
        cEvent allday = Ev(1, "Training", s.Date, 0);
        allday.allday = true;
        Assert.Equal(s.ToShortDateString() + " All Day: Training", allday.ToString());

        // 50 hours after 09:00 on 4 March is 11:00 on 6 March, a different day, so the end gets
        // its own date before its time.
        DateTime f = s.AddHours(50);
        Assert.Equal(s.ToShortDateString() + " " + s.ToShortTimeString() + "-" + f.ToShortDateString() + " " + f.ToShortTimeString() + ": Congress",
            Ev(1, "Congress", s, 50).ToString());
        // 48 hours after midnight on 4 March is midnight on 6 March, the same date as f, so the
        // all-day form shows the range 4 March-6 March.
        allday = Ev(1, "Leave", s.Date, 48);
        allday.allday = true;
        Assert.Equal(s.ToShortDateString() + "-" + f.ToShortDateString() + " All Day: Leave", allday.ToString());
    }

    [Fact]
    public void SyncMarksCalendarOnlyEventsForLocalCreateOrCalendarDelete()
    {
        string account;
        cGoogleCalendar cal = NewAccount(out account);
        // Id 0 marks an event booked on the calendar with no local record; id 8 marks one whose
        // local record is gone.
        cal.CreateGoogleEvent(Ev(0, "Booked online", new DateTime(2024, 4, 1, 9, 0, 0), 1));
        cal.CreateGoogleEvent(Ev(8, "Removed locally", new DateTime(2024, 4, 1, 11, 0, 0), 1));
        cEventCollection google = cal.FindEvents();
        cEventCollection local = new cEventCollection();

        // With an empty local collection, the id-0 event is expected to be copied into local as
        // CreateNeeded with its google_entry_id, its calendar copy to stay None, and the id-8
        // event to be marked DeleteNeeded on the calendar side.
        local.SyncWithGoogleCollection(google);

        cEvent created = Assert.Single(All(local));
        Assert.Equal("Booked online", created.description);
        Assert.Equal(eEventState.CreateNeeded, created.EventState);
        Assert.False(string.IsNullOrEmpty(created.google_entry_id));
        Assert.Equal(eEventState.None, All(google).Single(x => x.id == 0).EventState);
        Assert.Equal(eEventState.DeleteNeeded, All(google).Single(x => x.id == 8).EventState);
    }

    [Fact]
    public void SyncMarksTheOlderCopyOfAChangedEventForUpdate()
    {
        string account;
        cGoogleCalendar cal = NewAccount(out account);
        cEvent a = Ev(21, "Calendar side edited", new DateTime(2024, 4, 2, 9, 0, 0), 1);
        cEvent b = Ev(22, "Local side edited", new DateTime(2024, 4, 2, 11, 0, 0), 1);
        cal.CreateGoogleEvent(a);
        cal.CreateGoogleEvent(b);
        cEventCollection google = cal.FindEvents();
        cEvent ga = All(google).Single(x => x.id == 21);
        ga.description = "Moved by phone";
        ga.id = 0;   // the calendar copy lost its local id

        cEventCollection local = new cEventCollection();
        // The local copy of a is a day older than the calendar copy, so the calendar's version
        // should win.
        cEvent la = new cEvent(a) { updatedon = ga.updatedon.AddDays(-1), EventState = eEventState.None };
        // The local copy of b is dated a day ahead of now, newer than the calendar copy, so the
        // local version should win.
        cEvent lb = new cEvent(b) { description = "Renamed at the desk", updatedon = DateTime.Now.AddDays(1), EventState = eEventState.None };
        local.Add(la);
        local.Add(lb);

        local.SyncWithGoogleCollection(google);

        // Expected: la takes the calendar's description, keeps its local id 21 and is marked
        // UpdatedNeeded; the calendar copy of b takes the local description and is marked
        // UpdatedNeeded; lb stays None and local gains no events.
        Assert.Equal(eEventState.UpdatedNeeded, la.EventState);
        Assert.Equal("Moved by phone", la.description);
        Assert.Equal(21, la.id);
        cEvent gb = All(google).Single(x => x.google_entry_id == b.google_entry_id);
        Assert.Equal(eEventState.UpdatedNeeded, gb.EventState);
        Assert.Equal("Renamed at the desk", gb.description);
        Assert.Equal(eEventState.None, lb.EventState);
        Assert.Equal(2, local.Count);
    }

    [Fact]
    public void SyncAddsNeverPushedLocalEventsAndMarksOnesGoneFromCalendarForDelete()
    {
        string account;
        cGoogleCalendar cal = NewAccount(out account);
        cEvent kept = Ev(31, "Still there", new DateTime(2024, 4, 3, 9, 0, 0), 1);
        cEvent gone = Ev(32, "Deleted on calendar", new DateTime(2024, 4, 3, 10, 0, 0), 1);
        cal.CreateGoogleEvent(kept);
        cal.CreateGoogleEvent(gone);
        // gone is deleted after creation, so the later FindEvents no longer returns it, while the
        // local table still holds it with its google_entry_id.
        cal.DeleteGoogleEvent(gone);

        DataTable t = EventTable();
        // Event 33 never goes to the calendar, so its row carries no google_entry_id.
        foreach (cEvent e in new[] { kept, gone, Ev(33, "New at the desk", new DateTime(2024, 4, 3, 12, 0, 0), 1) })
        {
            DataRow r = t.NewRow();
            e.WriteToDataRow(r);
            t.Rows.Add(r);
        }
        // The local events are read back from the rows, so the sync sees them as ReadFromDataRow
        // produces them.
        cEventCollection local = new cEventCollection();
        foreach (DataRow r in t.Rows)
        {
            cEvent e = new cEvent();
            e.ReadFromDataRow(r);
            local.Add(e);
        }
        cEventCollection google = cal.FindEvents();

        local.SyncWithGoogleCollection(google);

        // Expected: 31 stays None; 32, gone from the calendar, is marked DeleteNeeded locally; 33
        // stays None locally, while a copy marked CreateNeeded is added to the calendar
        // collection, which grows from one fetched event to two.
        Assert.Equal(eEventState.None, local.FindFromID(31).EventState);
        Assert.Equal(eEventState.DeleteNeeded, local.FindFromID(32).EventState);
        Assert.Equal(eEventState.None, local.FindFromID(33).EventState);
        cEvent toCreate = Assert.Single(All(google), x => x.EventState == eEventState.CreateNeeded);
        Assert.Equal(33, toCreate.id);
        Assert.Equal("New at the desk", toCreate.description);
        Assert.Equal(2, google.Count);
    }
}
