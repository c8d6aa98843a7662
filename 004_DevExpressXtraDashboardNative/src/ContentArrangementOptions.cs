/*
 * Content arrangement choices; Default is zero, so unset values use it.
 */
namespace DevExpress.XtraDashboard.Native {
    public enum ContentArrangementOptions {
        Default = 0,
        AlignCenter,
        IgnoreProportions
    }
}
