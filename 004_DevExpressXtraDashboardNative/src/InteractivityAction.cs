/*
 * Interactivity choice: none, drill-down or master filter; None is zero, the default.
 */
namespace DevExpress.XtraDashboard.Native {
	public enum InteractivityAction {
		None,
		DrillDown,
		MasterFilter
	}
}
