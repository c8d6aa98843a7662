/*
 * Options button state passed to SetOptionsButtonState: Normal, Hot or Selected.
 */
namespace DevExpress.XtraDashboard.Native {
    public enum OptionsButtonState { Normal, Hot, Selected }
}
