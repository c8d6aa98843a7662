/*
 * Transaction kinds numbered zero to seven; the default value is Unknown.
 */
namespace FenvoLio
{
    public enum eTransactionType
    {
        Unknown = 0,
        Sale = 1,
        Refund = 2,
        PreAuth = 3,
        Void = 4,
        Collection = 5,
        Retry = 6,
        Store = 7,
    }
}
