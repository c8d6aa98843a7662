/*
 * Operation codes for drag-area history items with fixed values 0 to 8, so reordering members
 * keeps each number; BeginMove and EndMove are separate codes.
 */
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors;
namespace DevExpress.XtraDashboard.Native {
	public enum DragAreaHistoryItemOperation {
		Insert = 0,
		Set = 1,
		Remove = 2,
		BeginMove = 3,
		EndMove = 4,
		InsertGroup = 5,
		RemoveGroup = 6,
		CustomSectionOperation = 7,
		CustomOptionsOperation = 8
	}
}
