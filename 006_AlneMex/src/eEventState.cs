/*
 * Pending sync action for an event; None means nothing to do.
 */
namespace AlneMex
{
    public enum eEventState
    {
        None,
        CreateNeeded,
        UpdatedNeeded,
        DeleteNeeded
    }
}
