/*
 * Visual states of a drag item, from normal and hot to placeholder.
 */
namespace DevExpress.XtraDashboard.Native {
	public enum DragItemState {
		Normal,
		Hot,
		Selected,
		DropTarget,
		PlaceHolder,
		PlaceHolderDropDestination
	}
}
