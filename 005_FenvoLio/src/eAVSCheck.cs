/*
 * Five address-check policies, left unnumbered, so FailOnEither equals zero and is the default.
 */
namespace FenvoLio
{
    public enum eAVSCheck
    {
        FailOnEither,
        FailOnBoth,
        FailOnAddressNumeric,
        FailOnPostcodeNumeric,
        NeverFail,
    }
}
