// Stands in for the Google GData client library (Google.GData.Client), which no package registry
// serves: the entry parts the calendar code reads and writes (title text, content, extension
// elements). Written from its callers in 006_AlneMex; only the members they use.
namespace Google.GData.Client
{
    /// <summary>An element carried in an entry's ExtensionElements.</summary>
    public interface IExtensionElementFactory
    {
    }

    /// <summary>A piece of entry text, such as the title.</summary>
    public class TextConstruct
    {
        public string Text { get; set; }
    }

    /// <summary>An entry's content: text for an event, the feed address for a calendar.</summary>
    public class EntryContent
    {
        public string Content { get; set; }
        public string AbsoluteUri { get; set; }
    }
}
