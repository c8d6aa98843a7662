// Stands in for the Google GData client library's extension elements (Google.GData.Extensions),
// which no package registry serves: time slots, locations, extended properties and recurrence.
// Written from its callers in 006_AlneMex; only the members they use.
using System;
using Google.GData.Client;

namespace Google.GData.Extensions
{
    /// <summary>One time slot of an event.</summary>
    public class When
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public bool AllDay { get; set; }

        public When(DateTime start, DateTime end, bool allDay)
        {
            StartTime = start;
            EndTime = end;
            AllDay = allDay;
        }
    }

    /// <summary>One location of an event.</summary>
    public class Where
    {
        internal readonly string Rel, Label;
        public string ValueString { get; set; }

        public Where(string rel, string label, string value)
        {
            Rel = rel;
            Label = label;
            ValueString = value;
        }
    }

    /// <summary>A name/value pair stored with an event; queries can filter on it (extq=[name:value]).</summary>
    public class ExtendedProperty : IExtensionElementFactory
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>The repeat rule of a recurring event.</summary>
    public class Recurrence
    {
        public string Value { get; set; }
    }

    /// <summary>Marks an event as a changed instance of a recurring event.</summary>
    public class RecurrenceException
    {
    }
}
