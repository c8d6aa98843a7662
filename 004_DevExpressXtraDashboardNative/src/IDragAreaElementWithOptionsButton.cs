/*
 * Drag-area element with an options button that takes a button state, returning bool, and shows a
 * popup.
 */
using DevExpress.XtraDashboard.ViewItems;
namespace DevExpress.XtraDashboard.Native {
    public interface IDragAreaElementWithOptionsButton {
        bool SetOptionsButtonState(OptionsButtonState state);
        void ShowPopup(DragAreaControl dragArea);
    }
}
