/*
 * Holds one calendar appointment and moves it between three forms: a DataRow, a Google Calendar
 * EventEntry and another cEvent. Row and copy transfers use reflection over the public properties,
 * so a property takes part whenever a column or property of the same name exists. The Google
 * transfer maps the fields by hand and stores the local-only values as 'AlneMex::'-prefixed
 * extended properties on the entry. InSyncWith compares the stored values, and the collection's
 * sync uses that result to decide whether a Google copy and a local copy differ.
 */
using System;
using System.Reflection;
using System.Data;
using Google.GData.Calendar;
using Google.GData.Client;
using Google.GData.Extensions;
using PSLib;

namespace AlneMex
{
    public class cEvent
    {
        public long id { get; set; }
        public string outlook_entry_id { get; set; }
        public string google_entry_id { get; set; }
        public bool allday { get; set; }
        public DateTime start { get; set; }
        public DateTime finish { get; set; }
        public string description { get; set; }
        public string notes { get; set; }
        public DateTime updatedon { get; set; }
 
        // Custom columns
        public eEventState EventState { get; set; }
        public bool autodescription { get; set; }
        public string patientname { get; set; }
        public long? per_id { get; set; }
        public long? staff_id { get; set; }
        public long? apptype_id { get; set; }
        public long? appstatus_id { get; set; }
        public long? clinic_id { get; set; }
        public long? room_id { get; set; }
        public long? sess_id { get; set; }

        public string location { get; set; }

        /// <summary>
        /// The Google entry this event was last read from or inserted as. Keeping it lets an update
        /// change the entry and resend it without fetching it again. CopyFrom copies this reference
        /// too, so two events can share one entry object.
        /// </summary>
        public EventEntry GEventEntry { get; set; }

        public cEvent()
        {
            // id starts at -1 and the three dates at a fixed placeholder, so a fresh event is
            // recognisable as not loaded from anywhere.
            id = -1;
            start = new DateTime(1900, 1, 1);
            finish = new DateTime(1900, 1, 1);
            updatedon = new DateTime(1900, 1, 1);
            EventState = eEventState.None;
            // Reflection sets every public string property to empty and every bool to false. That
            // way the comparisons in InSyncWith and the empty-location test in
            // WriteToGoogleEventEntry don't meet null on a fresh event. Nullable ids stay null.
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                if (pi.PropertyType == typeof(string)) pi.SetValue(this,String.Empty,null);
                if (pi.PropertyType == typeof(bool)) pi.SetValue(this,false,null);
            }
        }

        /// <summary>
        /// Defaults are built first and then every property is overwritten from the source,
        /// including id, EventState and the shared GEventEntry reference.
        /// </summary>
        public cEvent(cEvent CopyFromEvent) : this()
        {
            CopyFrom(CopyFromEvent);
        }

        /// <summary>
        /// True when every stored value matches. updatedon, EventState and GEventEntry are left
        /// out, so two copies that differ only in timestamp or pending state count as in sync.
        /// Strings compare by value, and two null ids compare equal.
        /// </summary>
        public bool InSyncWith(cEvent Event)
        {
            return (
                id == Event.id &&
                outlook_entry_id == Event.outlook_entry_id &&
                google_entry_id == Event.google_entry_id &&
                start == Event.start &&
                finish == Event.finish &&
                allday == Event.allday &&
                description == Event.description &&
                notes == Event.notes &&
                autodescription == Event.autodescription &&
                patientname == Event.patientname &&
                per_id == Event.per_id &&
                staff_id == Event.staff_id &&
                apptype_id == Event.apptype_id &&
                appstatus_id == Event.appstatus_id &&
                clinic_id == Event.clinic_id &&
                room_id == Event.room_id &&
                sess_id == Event.sess_id &&
                location == Event.location
            );
        }

        /// <summary>
        /// Copies each public property by name; a property the source's type lacks is skipped.
        /// Reference values such as GEventEntry are shared, not cloned. id and EventState are
        /// copied as well, so a caller that must keep its own id restores it afterwards, as the
        /// collection sync does.
        /// </summary>
        public void CopyFrom(cEvent FromEvent)
        {
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                PropertyInfo fromInfo = FromEvent.GetType().GetProperty(pi.Name);
                if (fromInfo != null) pi.SetValue(this, fromInfo.GetValue(FromEvent, null), null); 
            }
        }

        /// <summary>
        /// The shape depends on allday and on whether the event spans days. A same-day timed event
        /// gives 'date start-end: description', and a multi-day all-day event gives
        /// 'startdate-enddate All Day: description'. Formats follow the current culture.
        /// </summary>
        public override string ToString()
        {
            string x = "";
            x += start.ToShortDateString();
            if (!allday) x += " " + start.ToShortTimeString();
            if (start.Date != finish.Date)
            {
                x += "-" + finish.Date.ToShortDateString();
                if (!allday) x += " " + finish.ToShortTimeString();
                else x += " All Day";
            }
            else if (!allday) x += "-" + finish.ToShortTimeString();
            else x += " All Day";
            x += ": " + description;
            return x;
        }

        /// <summary>
        /// Sets each property that has a column of the same name. DBNull columns are skipped, so
        /// the property keeps its current value. The column value is assigned as it is, so its type
        /// must be assignable to the property type or SetValue throws.
        /// </summary>
        public void ReadFromDataRow(DataRow row)
        {
            DataTable table = row.Table;
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                if (
                    table.Columns.Contains(pi.Name) &&
                    row[pi.Name] != System.DBNull.Value
                    )
                {
                    object x = row[pi.Name];
                    if (x is System.DBNull)
                    {
                        if (pi.PropertyType == typeof(string)) x = string.Empty;
                        else if (pi.PropertyType == typeof(bool)) x = false;
                        else x = null;
                    }
                    pi.SetValue(this, x, null);
                }
            }
        }

        /// <summary>
        /// Writes each property that has a column of the same name, turning null (an unset nullable
        /// id, for instance) into DBNull. Properties without a column, and columns without a
        /// property, are left alone.
        /// </summary>
        public void WriteToDataRow(DataRow row)
        {
            DataTable table = row.Table;
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                if (table.Columns.Contains(pi.Name))
                {
                    object x = pi.GetValue(this, null);
                    if (x == null) x = System.DBNull.Value;
                    row[pi.Name] = x;
                }
            }
        }

        /// <summary>
        /// Only the first time range and the first location are used; later ones are ignored.
        /// Missing extended properties read back as empty, 0, null or false. So an entry created
        /// outside this program gets id 0, which the collection sync treats as not yet created
        /// locally.
        /// </summary>
        public void ReadFromGoogleEvent(object aEventEntry)
        {
            // Initialise
            EventEntry entry = aEventEntry as EventEntry;
            this.GEventEntry = entry;
            this.google_entry_id = entry.EventId;

            // Read basic properties
            description = cDBFuncs.ToString(entry.Title.Text);
            notes = cDBFuncs.ToString(entry.Content.Content);
            if (entry.Times.Count > 0)
            {
                start = entry.Times[0].StartTime;
                finish = entry.Times[0].EndTime;
                allday = entry.Times[0].AllDay;
            }
            if (entry.Locations.Count > 0)
            {
                this.location = cDBFuncs.ToString(entry.Locations[0].ValueString);
            }
            // Google's last-modified time; the sync compares it with the local updatedon to pick
            // the newer copy.
            updatedon = entry.Updated;

            // Read extended properties
            id = GetExtendedPropAsLong(entry, "AlneMex::id");
            outlook_entry_id = GetExtendedProp(entry, "AlneMex::outlook_entry_id");
            autodescription = GetExtendedPropAsBool(entry, "AlneMex::autodescription");
            patientname = GetExtendedProp(entry, "AlneMex::patientname");
            per_id = GetExtendedPropAsNLong(entry, "AlneMex::per_id");
            staff_id = GetExtendedPropAsNLong(entry, "AlneMex::staff_id");
            apptype_id = GetExtendedPropAsNLong(entry, "AlneMex::apptype_id");
            appstatus_id = GetExtendedPropAsNLong(entry, "AlneMex::appstatus_id");
            clinic_id = GetExtendedPropAsNLong(entry, "AlneMex::clinic_id");
            room_id = GetExtendedPropAsNLong(entry, "AlneMex::room_id");
            sess_id = GetExtendedPropAsNLong(entry, "AlneMex::sess_id");
            
        }

        /// <summary>
        /// Writes into an existing entry, keeping its other content, or into a new entry before
        /// insert. The first time range is replaced in place or created. An empty location clears
        /// all locations; otherwise the first location is replaced or one is added.
        /// </summary>
        public void WriteToGoogleEventEntry(object aEventEntry)
        {
            // Initialise
            EventEntry entry = aEventEntry as EventEntry;
            
            // Write basic properties
            entry.Title.Text = description;
            entry.Content.Content = notes;
            if (entry.Times.Count > 0)
            {
                entry.Times[0].StartTime = start;
                entry.Times[0].EndTime = finish;
                entry.Times[0].AllDay = allday;
            }
            else
            {
                entry.Times.Add(new When(start, finish, allday));
            }
            if (location != "")
            {
                if (entry.Locations.Count > 0)
                {
                    entry.Locations[0].ValueString = this.location;
                }
                else
                { 
                    entry.Locations.Add(new Where("", "", location));
                }
            }
            else
            {
                while(entry.Locations.Count > 0) 
                {
                    entry.Locations.RemoveAt(0);
                }
            }

            // Write extended properties
            SetExtendedProp(entry, "AlneMex::id", id.ToString());
            // Each local-only value is stored as text under its 'AlneMex::' name so
            // ReadFromGoogleEvent can find it again. Bools become 'True' or 'False', and unset
            // nullable ids become an empty string.
            SetExtendedProp(entry, "AlneMex::outlook_entry_id", outlook_entry_id);
            SetExtendedPropAsBool(entry, "AlneMex::autodescription", autodescription);
            SetExtendedProp(entry, "AlneMex::patientname", patientname);
            SetExtendedPropAsNLong(entry, "AlneMex::per_id", per_id);
            SetExtendedPropAsNLong(entry, "AlneMex::staff_id", staff_id);
            SetExtendedPropAsNLong(entry, "AlneMex::apptype_id", apptype_id);
            SetExtendedPropAsNLong(entry, "AlneMex::appstatus_id", appstatus_id);
            SetExtendedPropAsNLong(entry, "AlneMex::clinic_id", clinic_id);
            SetExtendedPropAsNLong(entry, "AlneMex::room_id", room_id);
            SetExtendedPropAsNLong(entry, "AlneMex::sess_id", sess_id);

        }


        /// <summary>
        /// The Get helpers share one pattern: find the named property and convert its text through
        /// cDBFuncs, or return a fixed default when the property is absent.
        /// </summary>
        private string GetExtendedProp(EventEntry event_entry, string name)
        {
            ExtendedProperty ep = FindExtendedProp(event_entry, name);
            if (ep != null) return ep.Value;
            return "";
        }
        private long GetExtendedPropAsLong(EventEntry event_entry, string name)
        {
            ExtendedProperty ep = FindExtendedProp(event_entry, name);
            if (ep != null) return cDBFuncs.ToLong(ep.Value);
            return 0;
        }
        private long? GetExtendedPropAsNLong(EventEntry event_entry, string name)
        {
            ExtendedProperty ep = FindExtendedProp(event_entry, name);
            if (ep != null) return cDBFuncs.ToNullableLong(ep.Value);
            return null;
        }
        private bool GetExtendedPropAsBool(EventEntry event_entry, string name)
        {
            ExtendedProperty ep = FindExtendedProp(event_entry, name);
            if (ep != null) return cDBFuncs.ToBool(ep.Value);
            return false;
        }
        /// <summary>
        /// Updates the first property with this name or appends a new one, so repeated writes never
        /// add duplicates.
        /// </summary>
        private void SetExtendedProp(EventEntry event_entry, string name, string value)
        {
            ExtendedProperty ep = FindExtendedProp(event_entry, name);
            if (ep == null)
            {
                ep = new ExtendedProperty();
                ep.Name = name;
                ep.Value = value;
                event_entry.ExtensionElements.Add(ep);
            }
            else
            {
                ep.Value = value;
            }
        }
        private void SetExtendedPropAsBool(EventEntry event_entry, string name, bool value)
        {
            SetExtendedProp(event_entry, name, value.ToString());
        }
        private void SetExtendedPropAsLong(EventEntry event_entry, string name, long value)
        {
            SetExtendedProp(event_entry, name, value.ToString());
        }
        private void SetExtendedPropAsNLong(EventEntry event_entry, string name, long? value)
        {
            SetExtendedProp(event_entry, name, value == null ? "" : value.Value.ToString());
        }
        /// <summary>
        /// Scans all extension elements in order, skipping those that are not extended properties,
        /// and returns the first name match or null.
        /// </summary>
        private ExtendedProperty FindExtendedProp(EventEntry event_entry, string name)
        {
            foreach (IExtensionElementFactory iExtension in event_entry.ExtensionElements)
            {
                ExtendedProperty extProp = iExtension as ExtendedProperty;
                if (extProp != null)
                {
                    if (extProp.Name == name) return extProp;
                }
            }
            return null;
        }
        /// <summary>
        /// Removes only the first match and stops there, since removing an element shifts the later
        /// indexes.
        /// </summary>
        private void DeleteExtendedProp(EventEntry event_entry, string name)
        {
            for (int i = 0; i < event_entry.ExtensionElements.Count; i++)
            {
                ExtendedProperty extProp = event_entry.ExtensionElements[i] as ExtendedProperty;
                if (extProp != null)
                {
                    if (extProp.Name == name)
                    {
                        event_entry.ExtensionElements.RemoveAt(i);
                        return;
                    }
                }
            }
        }


    }
}
