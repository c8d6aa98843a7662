using System.Collections;
using System.Collections.Generic;
using Google.GData.Calendar;

namespace AlneMex
{
    /// <summary>
    /// A list of events with lookups by local id and calendar id, plus the two-way reconciliation
    /// that marks each side with the action it needs.
    /// </summary>
    public class cEventCollection : IEnumerable
    {
        private List<cEvent> m_lst = new List<cEvent>();

        public cEventCollection()
        {
        }
        public cEvent this[int index]
        {
            get { return m_lst[index]; }
            set { m_lst[index] = value; }
        }
        public void Add(cEvent Ev)
        {
            m_lst.Add(Ev);
        }
        public void Clear()
        {
            m_lst.Clear();
        }
        public void Remove(cEvent Ev)
        {
            m_lst.Remove(Ev);
        }
        public void RemoveAt(int idx)
        {
            m_lst.RemoveAt(idx);
        }
        public int Count
        {
            get { return m_lst.Count; }
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_lst.GetEnumerator();
        }

        public cEvent FindFromID(long id)
        {
            foreach (cEvent e in m_lst)
            {
                if (e.id == id) return e;
            }
            return null;
        }

        /// <summary>
        /// An empty calendar id never matches, so events that were never pushed are not paired by
        /// accident.
        /// </summary>
        public cEvent FindFromGoogleEntryID(string google_id)
        {
            if (google_id == "") return null;
            foreach (cEvent e in m_lst)
            {
                if (e.google_entry_id == google_id) return e;
            }
            return null;
        }

        /// <summary>
        /// Marks actions only and performs none. Calendar-side events are marked or added in
        /// GoogleEvents, and local ones are marked or added here. The caller must then apply every
        /// non-None EventState.
        /// </summary>
        public void SyncWithGoogleCollection(cEventCollection GoogleEvents)
        {
            foreach (cEvent gevent in GoogleEvents)
            {
                cEvent loc_event = this.FindFromGoogleEntryID(gevent.google_entry_id);
                if (loc_event == null)
                {
                    // A calendar event with no positive local id is new on the calendar side. One
                    // with a positive id but no local match is taken to have been removed locally.
                    if (gevent.id <= 0)
                    {
                        // _EventID does not exist in this event collection, and has not been created in Outlook
                        // (entry in this collection should be created)
                        loc_event = new cEvent(gevent);
                        loc_event.EventState = eEventState.CreateNeeded;
                        this.Add(loc_event);
                    }
                    else
                    {
                        // The local event has probably been deleted. Entry in Google calendar should be deleted
                        gevent.EventState = eEventState.DeleteNeeded;
                    }
                }
                else if (!loc_event.InSyncWith(gevent))
                {
                    // The newer updatedon wins. On a tie, the local copy is written back to the
                    // calendar.
                    if (gevent.updatedon > loc_event.updatedon)
                    {
                        // Record has been updated in Google, and needs updating in Local
                        long ev_id = loc_event.id;
                        loc_event.CopyFrom(gevent);
                        // Restores the local id, which CopyFrom would otherwise overwrite.
                        loc_event.id = ev_id;
                        loc_event.EventState = eEventState.UpdatedNeeded;
                        // Assuming all callers read EventState==writeback and updates Google accordingly!!
                    }
                    else
                    {
                        // Record is more recent in local, so should be written back to Google
                        // (This will occur normally as the local will contain entries that have
                        // not been sync'ed to google yet, and will do so after the first sync
                        // Local effectively is a super-set of Google when sync is performed!
                        // If this is really a local modification, then Local.updated should be
                        // much more recent than Google's updated)
                        gevent.CopyFrom(loc_event);
                        gevent.EventState = eEventState.UpdatedNeeded;
                        // Assuming all callers read EventState==writeback and updates Google accordingly!!
                    }
                }
            }
            // Look in local events for google ids that don't exists on google(but are in sync and have a valid _id)
            // This will be the case where an event has been deleted on google.
            // In which case, it should be removed from psoutlookcal
            foreach (cEvent localevent in this.m_lst)
            {
                // Only events the first pass left untouched are checked. This includes events
                // added there, whose state is already CreateNeeded.
                if (localevent.EventState == eEventState.None)
                {
                    // Matching here is by local id, while the first pass matched by calendar id.
                    cEvent google_event = GoogleEvents.FindFromID(localevent.id);
                    if (google_event == null)
                    {
                        if (localevent.google_entry_id == "")
                        {
                            // New local event needs creating
                            google_event = new cEvent(localevent);
                            google_event.EventState = eEventState.CreateNeeded;
                            GoogleEvents.Add(google_event);
                        }
                        else
                        {
                            // The event has been deleteed from Google
                            localevent.EventState = eEventState.DeleteNeeded;
                        }
                    }
                }
            }
        }
    }
}
