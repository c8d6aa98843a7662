/*
 * Supplies a non-generic list of values through a read-only Values property.
 */
using System.Collections.Generic;
using System.Collections;
namespace DevExpress.XtraDashboard.Native {
    public interface IValuesProvider {
        IList Values { get; }
    }
}
