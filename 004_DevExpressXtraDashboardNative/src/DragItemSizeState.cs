/*
 * Size state of a drag item: normal, or shrunk from previous or next.
 */
namespace DevExpress.XtraDashboard.Native {
	public enum DragItemSizeState {
		Normal,
		ShrunkFromPrevious,
		ShrunkFromNext
	}
}
