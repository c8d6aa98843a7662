/*
 * Declares five options valued 0 to 4 in order, so an unset value reads as FailOnEither.
 */
using System.Xml.Serialization;

namespace FenleRel
{
    public enum eCSAVSCheck
    {
        FailOnEither,
        FailOnBoth,
        FailOnAddressNumeric,
        FailOnPostcodeNumeric,
        NeverFail
    }
}
