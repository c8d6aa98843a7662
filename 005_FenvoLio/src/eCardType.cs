/*
 * Card schemes with explicit values zero through fourteen, so each number stays fixed even if
 * members are reordered; default is Unknown.
 */
namespace FenvoLio
{
    public enum eCardType
    {
        Unknown = 0,
        American_Express = 1,
        JCB = 2,
        GE_Capital = 3,
        Mastercard = 4,
        Diners_Club = 5,
        VISA_Debit = 6,
        Laser = 7,
        Solo = 8,
        VISA_Electron = 9,
        ATM = 10,
        VISA = 11,
        VISA_Purchasing = 12,
        Maestro = 13,
        Platima = 14,
    }
}
