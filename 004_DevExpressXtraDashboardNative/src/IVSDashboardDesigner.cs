/*
 * Exposes a designer's source directory as a read-only string.
 */
namespace DevExpress.XtraDashboard.Native {
    public interface IVSDashboardDesigner {
        string SourceDirectory { get; }
    }
}
