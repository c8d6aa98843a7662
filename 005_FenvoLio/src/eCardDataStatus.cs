/*
 * Explicitly numbered rules for submitting card fields; Unknown, zero, is the default value.
 */
namespace FenvoLio
{
    public enum eCardDataStatus
    {
        Unknown = 0,
        Must_be_submitted = 1,
        Do_not_submit = 2,
        Submit_only_if_on_card = 3,
        Ignored_if_submitted = 4,
    }
}
