/*
 * Declares eight transaction types valued 0 to 7, so an unset value reads as Unknown.
 */
using System;
using System.Xml.Serialization;

namespace FenleRel
{
    public enum eCSTransactionType
    {
        Unknown,
        Sale,
        Refund,
        PreAuth,
        Void,
        Collection,
        Retry,
        Store
    }
}
