/*
 * Declares fifteen card types valued 0 to 14 in declaration order, so an unset value reads as
 * Unknown.
 */
using System.Xml.Serialization;

namespace FenleRel
{
    public enum eCSCardType
    {
        Unknown,
        American_Express,
        JCB,
        GE_Capital,
        Mastercard,
        Diners_Club,
        VISA_Debit,
        Laser,
        Solo,
        VISA_Electron,
        ATM,
        VISA,
        VISA_Purchasing,
        Maestro,
        /// <summary>
        /// Appending here keeps existing numbers; inserting earlier would renumber every later
        /// member.
        /// </summary>
        Platima
    }
}
