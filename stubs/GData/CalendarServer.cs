// Stands in for the Google calendar server that the GData calendar client talks to, which cannot be
// reached from here: a small working replacement held in this process, one store per account. Each
// account starts with one calendar named after it; AddCalendar gives it more. Event feed addresses
// are <root>/calendar/feeds/<calendar id>/private/full, with /<event id> after them for one event,
// under the root of the address the calendar list was asked for. No network.
using System;
using System.Collections.Generic;
using Google.GData.Calendar;
using Google.GData.Extensions;

namespace Stubs
{
    public static class CalendarServer
    {
        class Calendar
        {
            public string Id, Name;
            public List<EventEntry> Events = new List<EventEntry>();
        }

        /// <summary>
        /// Events live only in this process's memory and are lost when it ends, unlike the real
        /// calendar server, which keeps them from one session to the next.
        /// </summary>
        static readonly Dictionary<string, List<Calendar>> accounts = new Dictionary<string, List<Calendar>>();
        static readonly object sync = new object();

        /// <summary>Adds a calendar called name to the account (creating the account with its own calendar first).</summary>
        public static void AddCalendar(string account, string name)
        {
            lock (sync) Account(account).Add(new Calendar { Id = Guid.NewGuid().ToString("N"), Name = name });
        }

        static List<Calendar> Account(string account)
        {
            List<Calendar> cals;
            if (!accounts.TryGetValue(account, out cals))
            {
                cals = new List<Calendar> { new Calendar { Id = Guid.NewGuid().ToString("N"), Name = account } };
                accounts.Add(account, cals);
            }
            return cals;
        }

        internal static List<CalendarEntry> Calendars(string account, Uri listUri)
        {
            List<CalendarEntry> res = new List<CalendarEntry>();
            lock (sync)
            {
                foreach (Calendar cal in Account(account))
                {
                    CalendarEntry entry = new CalendarEntry();
                    entry.Title.Text = cal.Name;
                    entry.Content.AbsoluteUri = new Uri(listUri, "/calendar/feeds/" + cal.Id + "/private/full").AbsoluteUri;
                    res.Add(entry);
                }
            }
            return res;
        }

        internal static List<EventEntry> Events(string account, EventQuery query)
        {
            string eventId;
            List<EventEntry> res = new List<EventEntry>();
            lock (sync)
            {
                Calendar cal = Find(account, query.FeedUri, out eventId);
                string[] extq = ExtendedFilter(query.ExtraParameters);
                foreach (EventEntry e in cal.Events)
                {
                    // Matching stops once NumberToRetrieve events are found, and no later page can
                    // be asked for, whereas the real event feed offers the remaining events
                    // through its start index and next link.
                    if (res.Count >= query.NumberToRetrieve) break;
                    if (eventId != null && e.EventId != eventId) continue;
                    if (!string.IsNullOrEmpty(query.Query) && !Contains(e.Title.Text, query.Query) && !Contains(e.Content.Content, query.Query)) continue;
                    if (!Overlaps(e, query.StartTime, query.EndTime)) continue;
                    if (extq != null && !HasProperty(e, extq[0], extq[1])) continue;
                    res.Add(e.Copy());
                }
            }
            return res;
        }

        internal static EventEntry Insert(string account, Uri feedUri, EventEntry entry)
        {
            string eventId;
            lock (sync)
            {
                Calendar cal = Find(account, feedUri.AbsoluteUri, out eventId);
                EventEntry stored = entry.Copy();
                stored.CalendarId = cal.Id;
                stored.EventId = Guid.NewGuid().ToString("N");
                stored.Updated = DateTime.Now;
                cal.Events.Add(stored);
                return stored.Copy();
            }
        }

        /// <summary>Replaces the stored event with entry; returns the new updated time.</summary>
        internal static DateTime Update(string account, EventEntry entry)
        {
            lock (sync)
            {
                List<EventEntry> events = EventsOf(account, entry.CalendarId);
                int i = events.FindIndex(e => e.EventId == entry.EventId);
                if (i < 0) throw new InvalidOperationException("Event " + entry.EventId + " not found");
                EventEntry stored = entry.Copy();
                stored.Updated = DateTime.Now;
                events[i] = stored;
                return stored.Updated;
            }
        }

        internal static void Delete(string account, EventEntry entry)
        {
            lock (sync)
            {
                if (EventsOf(account, entry.CalendarId).RemoveAll(e => e.EventId == entry.EventId) == 0)
                    throw new InvalidOperationException("Event " + entry.EventId + " not found");
            }
        }

        static List<EventEntry> EventsOf(string account, string calendarId)
        {
            Calendar cal = Account(account).Find(c => c.Id == calendarId);
            if (cal == null) throw new InvalidOperationException("Calendar not found");
            return cal.Events;
        }

        /// <summary>The calendar a feed address names; eventId is the /id after it, or null.</summary>
        static Calendar Find(string account, string feedUri, out string eventId)
        {
            string[] parts = new Uri(feedUri).AbsolutePath.Split('/');
            int i = Array.IndexOf(parts, "feeds");
            if (i < 0 || i + 1 >= parts.Length) throw new ArgumentException("Not a calendar feed address: " + feedUri);
            eventId = i + 4 < parts.Length && parts[i + 4] != "" ? parts[i + 4] : null;
            return Account(account).Find(c => c.Id == parts[i + 1]) ?? throw new InvalidOperationException("Calendar not found: " + feedUri);
        }

        static bool Contains(string text, string word)
        {
            return text != null && text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        static bool Overlaps(EventEntry e, DateTime from, DateTime to)
        {
            if (from == DateTime.MinValue && to == DateTime.MinValue) return true;
            foreach (When w in e.Times)
            {
                if ((to == DateTime.MinValue || w.StartTime < to) && (from == DateTime.MinValue || w.EndTime > from)) return true;
            }
            return false;
        }

        /// <summary>Reads "extq=[name:value]" into {name, value}; the name may hold "::" (as in "App::id").</summary>
        static string[] ExtendedFilter(string parameters)
        {
            if (string.IsNullOrEmpty(parameters)) return null;
            foreach (string p in parameters.Split('&'))
            {
                if (!p.StartsWith("extq=[") || !p.EndsWith("]")) continue;
                string body = p.Substring(6, p.Length - 7);
                for (int i = 0; i < body.Length; i++)
                {
                    if (body[i] != ':') continue;
                    if (i + 1 < body.Length && body[i + 1] == ':') { i++; continue; }
                    return new[] { body.Substring(0, i), body.Substring(i + 1) };
                }
                throw new ArgumentException("Bad extended property filter: " + p);
            }
            return null;
        }

        static bool HasProperty(EventEntry e, string name, string value)
        {
            foreach (object x in e.ExtensionElements)
            {
                ExtendedProperty ep = x as ExtendedProperty;
                if (ep != null && ep.Name == name && ep.Value == value) return true;
            }
            return false;
        }
    }
}
