/*
 * Command codes for a wait form: its object, description, position and cancel button.
 */
namespace DevExpress.XtraDashboard.Native {
    public enum WaitFormCommand {
        SetWaitFormObject,
        EnableDescription,
        ShowCancelButton,
        SetPosition,
        EnableCancelButton
    }
}
