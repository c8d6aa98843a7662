/*
 * Declares thirteen card types valued 0 to 12 with no Unknown member, so an unset value reads as
 * VISA_CREDIT rather than as a neutral state.
 */
using System.Xml.Serialization;

namespace FenleRel
{
    public enum eWPCardType
    {
        VISA_CREDIT,
        VISA_DEBIT,
        VISA_CORPORATE_CREDIT,
        VISA_CORPORATE_DEBIT,
        MASTERCARD_CREDIT,
        MASTERCARD_DEBIT,
        MASTERCARD_CORPORATE_CREDIT,
        MASTERCARD_CORPORATE_DEBIT,
        MAESTRO,
        AMEX,
        CARTEBLEUE,
        JCB,
        DINERS
    }
}
