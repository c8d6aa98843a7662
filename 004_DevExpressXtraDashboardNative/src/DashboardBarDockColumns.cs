/*
 * Fixed column numbers for docked bars: 0 for Dashboard, 1 for DashboardItem.
 */
namespace DevExpress.XtraDashboard.Native {
    public static class DashboardBarDockColumns {
        public const int Dashboard = 0;
        public const int DashboardItem = 1; 
    }
}
