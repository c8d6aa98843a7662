// Stands in for the Google GData calendar client (Google.GData.Calendar), which no package registry
// serves: the service, its queries, feeds and entries. Signing in accepts the account; the queries,
// inserts, updates and deletes are answered by the in-process calendar server in CalendarServer.cs,
// with no network. Written from its callers in 006_AlneMex; only the members they use.
using System;
using System.Collections.Generic;
using Google.GData.Client;
using Google.GData.Extensions;
using Stubs;

namespace Google.GData.Calendar
{
    public class CalendarService
    {
        internal readonly string AppName;
        internal string Account;

        public CalendarService(string appName)
        {
            AppName = appName;
        }

        /// <summary>Sign-in stand-in: any account and password are accepted.</summary>
        public void setUserCredentials(string username, string password)
        {
            Account = username;
        }

        /// <summary>Lists the signed-in account's calendars.</summary>
        public CalendarFeed Query(CalendarQuery query)
        {
            CalendarFeed feed = new CalendarFeed();
            foreach (CalendarEntry entry in CalendarServer.Calendars(SignedIn(), query.Uri))
                feed.Entries.Add(entry);
            return feed;
        }

        /// <summary>The events of the calendar the query's feed address names, or the one event when it ends in /id.</summary>
        public EventFeed Query(EventQuery query)
        {
            EventFeed feed = new EventFeed();
            foreach (EventEntry entry in CalendarServer.Events(SignedIn(), query))
            {
                entry.Service = this;
                feed.Entries.Add(entry);
            }
            return feed;
        }

        /// <summary>Stores the entry in the calendar feedUri names; returns the stored copy with its id and updated time.</summary>
        public EventEntry Insert(Uri feedUri, EventEntry entry)
        {
            EventEntry stored = CalendarServer.Insert(SignedIn(), feedUri, entry);
            stored.Service = this;
            return stored;
        }

        string SignedIn()
        {
            if (Account == null) throw new InvalidOperationException("Not signed in: call setUserCredentials first");
            return Account;
        }
    }

    public class CalendarQuery
    {
        public Uri Uri { get; set; }
    }

    public class EventQuery
    {
        internal readonly string FeedUri;
        public string Query { get; set; }
        /// <summary>With EndTime, keeps the events that overlap the range; DateTime.MinValue leaves that side open.</summary>
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>"extq=[name:value]" keeps the events whose extended property name has that value.</summary>
        public string ExtraParameters { get; set; }
        /// <summary>The most entries one feed returns (25 unless set).</summary>
        public int NumberToRetrieve { get; set; }

        public EventQuery(string feedUri)
        {
            FeedUri = feedUri;
            NumberToRetrieve = 25;
        }
    }

    public class CalendarFeed
    {
        public List<CalendarEntry> Entries { get; } = new List<CalendarEntry>();
    }

    public class EventFeed
    {
        public List<EventEntry> Entries { get; } = new List<EventEntry>();
    }

    public class CalendarEntry
    {
        public TextConstruct Title { get; } = new TextConstruct();
        /// <summary>Content.AbsoluteUri is the calendar's event feed address.</summary>
        public EntryContent Content { get; } = new EntryContent();
    }

    public class EventEntry
    {
        internal CalendarService Service;
        internal string CalendarId;

        public string EventId { get; internal set; }
        public TextConstruct Title { get; private set; } = new TextConstruct();
        public EntryContent Content { get; private set; } = new EntryContent();
        public List<When> Times { get; private set; } = new List<When>();
        public List<Where> Locations { get; private set; } = new List<Where>();
        public DateTime Updated { get; internal set; }
        public Recurrence Recurrence { get; set; }
        public RecurrenceException RecurrenceException { get; set; }
        public List<IExtensionElementFactory> ExtensionElements { get; private set; } = new List<IExtensionElementFactory>();

        /// <summary>Writes this entry over the stored event; the entry takes the new updated time.</summary>
        public void Update()
        {
            Updated = CalendarServer.Update(Bound(), this);
        }

        /// <summary>Removes the stored event from its calendar.</summary>
        public void Delete()
        {
            CalendarServer.Delete(Bound(), this);
        }

        string Bound()
        {
            if (Service == null || EventId == null) throw new InvalidOperationException("Entry was not read from a calendar");
            return Service.Account;
        }

        /// <summary>A separate copy, as the server keeps it or sends it back.</summary>
        internal EventEntry Copy()
        {
            EventEntry c = new EventEntry();
            c.CalendarId = CalendarId;
            c.EventId = EventId;
            c.Title.Text = Title.Text;
            c.Content.Content = Content.Content;
            c.Content.AbsoluteUri = Content.AbsoluteUri;
            foreach (When w in Times) c.Times.Add(new When(w.StartTime, w.EndTime, w.AllDay));
            foreach (Where w in Locations) c.Locations.Add(new Where(w.Rel, w.Label, w.ValueString));
            c.Updated = Updated;
            c.Recurrence = Recurrence;
            c.RecurrenceException = RecurrenceException;
            foreach (IExtensionElementFactory x in ExtensionElements)
            {
                ExtendedProperty ep = x as ExtendedProperty;
                c.ExtensionElements.Add(ep == null ? x : new ExtendedProperty { Name = ep.Name, Value = ep.Value });
            }
            return c;
        }
    }
}
