/*
 * Declares three order types valued 0 to 2, so an unset value reads as ECOM.
 */
using System.Xml.Serialization;

namespace FenleRel
{
    public enum eWPOrderType
    {
        ECOM,
        RECURRING,
        MOTO
    }
}
