/*
 * Connects to one Google account and runs event queries and changes against a single selected
 * calendar. The constructor logs in and loads the owned-calendar list into two parallel lists of
 * titles and feed URIs, selecting the first; SelCalendar switches the target by title. Queries
 * turn each non-recurring entry into a cEvent through ReadFromGoogleEvent. Create and update pass
 * a cEvent's values into its entry through WriteToGoogleEventEntry before sending it.
 */
using System;
using System.Collections.Generic;
using Google.GData.Calendar;
using Google.GData.Extensions;

namespace AlneMex
{
    public class cGoogleCalendar
    {
        private CalendarService m_calendarService;

        public string Username { get; set; }
        public string Password { get; set; }
        public string AppName { get; set; }

        public cGoogleCalendar(string aUsername, string aPassword, string aAppName)
        {
            Username = aUsername;
            Password = aPassword;
            AppName = aAppName;
            Initialize();
        }

        /// <summary>
        /// Runs from the constructor, so login and network errors surface there. The lists are
        /// cleared first so a repeat call rebuilds them. If the account has no calendars, the
        /// selection stays empty.
        /// </summary>
        private void Initialize()
        {
            m_calendarService = new CalendarService(AppName);
            m_calendarService.setUserCredentials(Username, Password);
            CalendarQuery query = new CalendarQuery();
            query.Uri = new Uri("https://www.google.com/calendar/feeds/default/owncalendars/full");
            CalendarFeed resultFeed = (CalendarFeed)m_calendarService.Query(query);
            m_calendars.Clear();
            m_URIs.Clear();
            foreach (CalendarEntry entry in resultFeed.Entries)
            {
                m_calendars.Add(entry.Title.Text);
                m_URIs.Add(entry.Content.AbsoluteUri.ToString());
            }
            if (m_calendars.Count > 0)
            {
                m_selCalendar = m_calendars[0];
                m_selURI = m_URIs[0];
            }
        }

        #region Calendar Selection

        private List<string> m_calendars = new List<string>();
        public List<string> Calendars { get { return m_calendars; } }
        /// <summary>
        /// Same order as m_calendars: index i in each list describes the same calendar.
        /// </summary>
        private List<string> m_URIs = new List<string>();

        private string m_selCalendar = "";
        public string SelCalendar 
        { 
            get { return m_selCalendar; } 
            // The title must match exactly. With duplicate titles, IndexOf picks the first one's
            // URI.
            set 
            { 
                if (!m_calendars.Contains(value)) throw new Exception("Calendar '" + value + "' not recognised in Google account");
                m_selCalendar = value;
                m_selURI = m_URIs[m_calendars.IndexOf(value)];
            } 
        }
        private string m_selURI = "";

        #endregion

        #region Find events

        /// <summary>
        /// The ID is appended to the selected calendar's feed URI, so only events in that calendar
        /// are found. Returns the first entry, or null when the feed is empty.
        /// </summary>
        public EventEntry FindGoogleEvent(string EventID)
        {
            EventQuery query = new EventQuery(m_selURI + "/" + EventID);
            EventFeed calFeed = m_calendarService.Query(query);
            if (calFeed.Entries.Count == 0) return null;
            return (EventEntry) calFeed.Entries[0];
        }

        public cEventCollection FindEvents()
        {
            return FindEvents("",null,null,"","");
        }
        public cEventCollection FindEvents(DateTime From, DateTime To)
        {
            return FindEvents("",From,To,"","");
        }
        public cEventCollection FindEvents(string ExtraParamKey, string ExtraParamValue)
        {
            return FindEvents("",null,null,ExtraParamKey,ExtraParamValue);
        }
        /// <summary>
        /// Empty strings and null dates mean no filter. Recurring events and recurrence exceptions
        /// are skipped, so the result holds single events only.
        /// </summary>
        public cEventCollection FindEvents(string SearchQuery, DateTime? From, DateTime? To, string ExtraParamKey, string ExtraParamValue)
        {
            cEventCollection res = new cEventCollection();
            EventQuery query = new EventQuery(this.m_selURI);
            if (SearchQuery != "") query.Query = SearchQuery;
            if (From.HasValue) query.StartTime = From.Value;
            if (To.HasValue) query.EndTime = To.Value;
            // Filters on an extended property stored with the event, for example key "AlneMex::id"
            // with value "42".
            if (ExtraParamKey != "") query.ExtraParameters = "extq=[" + ExtraParamKey + ":" + ExtraParamValue + "]";
            // Asks for every match in one feed instead of a limited page.
            query.NumberToRetrieve = int.MaxValue;
            EventFeed cal_feed = m_calendarService.Query(query);
            foreach (EventEntry entry in cal_feed.Entries)
            {
                if (entry.Recurrence == null && entry.RecurrenceException == null)
                {
                    cEvent e = new cEvent();
                    e.ReadFromGoogleEvent(entry);
                    res.Add(e);
                }
            }
            return res;
        }
        
        #endregion

        #region Create/Update/Delete events

        /// <summary>
        /// After insert, the returned entry carries the server-assigned ID and replaces the local
        /// one. The event can then be updated later without another lookup.
        /// </summary>
        public void CreateGoogleEvent(cEvent aEvent)
        {
            EventEntry entry = new EventEntry();
            aEvent.WriteToGoogleEventEntry(entry);

            // The next line is added to enforce sending data to google
            System.Net.ServicePointManager.Expect100Continue = false;

            Uri postUri = new Uri(m_selURI);
            
            entry = m_calendarService.Insert(postUri, entry);
            aEvent.GEventEntry = entry;
            aEvent.google_entry_id = entry.EventId;
        }

        /// <summary>
        /// Requires google_entry_id and fetches the entry only when none is cached. It then writes
        /// all values into the entry and sends it.
        /// </summary>
        public void UpdateGoogleEvent(cEvent aEvent)
        {
            if (string.IsNullOrEmpty(aEvent.google_entry_id)) throw new Exception("cGoogleCalendar.UpdateGoogleEvent() : update called on event with no 'google_entry_id'");
            if (aEvent.GEventEntry == null) aEvent.GEventEntry = this.FindGoogleEvent(aEvent.google_entry_id);
            if (aEvent.GEventEntry == null) throw new Exception("cGoogleCalendar.UpdateGoogleEvent() : corresponding Google Event not found");
            EventEntry entry = aEvent.GEventEntry;
            aEvent.WriteToGoogleEventEntry(entry);
            entry.Update();
        }

        /// <summary>
        /// Uses the same lookup as update, then removes the entry from Google.
        /// </summary>
        public void DeleteGoogleEvent(cEvent aEvent)
        {
            if (string.IsNullOrEmpty(aEvent.google_entry_id)) throw new Exception("cGoogleCalendar.DeleteGoogleEvent() : update called on event with no 'google_entry_id'");
            if (aEvent.GEventEntry == null) aEvent.GEventEntry = this.FindGoogleEvent(aEvent.google_entry_id);
            EventEntry entry = aEvent.GEventEntry;
            entry.Delete();
        }

        #endregion
    }
}
