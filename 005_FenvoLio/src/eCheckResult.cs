/*
 * Check outcome codes numbered zero through seven; an unset value reads as Unknown.
 */
namespace FenvoLio
{
    public enum eCheckResult
    {
        Unknown = 0,
        Passed = 1,
        Failed = 2,
        Partial = 3,
        Not_Enrolled = 4,
        Not_Submitted = 5,
        Not_Checked = 6,
        Error = 7,
    }
}
