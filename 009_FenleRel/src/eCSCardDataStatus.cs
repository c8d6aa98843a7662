/*
 * Declares five card data states valued 0 to 4, so an unset value reads as Unknown.
 */
using System.Xml.Serialization;

namespace FenleRel
{
    public enum eCSCardDataStatus
    {
        Unknown,
        Must_be_submitted,
        Do_not_submit,
        Submit_only_if_on_card,
        Ignored_if_submitted
    }
}
