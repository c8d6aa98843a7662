/*
 * Declares eight check results valued 0 to 7, so an unset value reads as Unknown.
 */
using System.Xml.Serialization;

namespace FenleRel
{
    public enum eCSCheckResult
    {
        Unknown,
        Passed,
        Failed,
        Partial,
        Not_Enrolled,
        Not_Submitted,
        Not_Checked,
        Error
    }
}
