/*
 * Designer action with a caption that can be undone and redone.
 */
namespace DevExpress.XtraDashboard.Native {
    public interface IHistoryItem {
        string Caption { get; }
        void Undo(DashboardDesigner designer);
        void Redo(DashboardDesigner designer);
    }
}
