using DevExpress.XtraEditors;

namespace DraraTix
{
    /// <summary>
    /// The skinned panel across the top of a list, holding its caption (see ListBoxEditorPanel).
    /// </summary>
    public class HeaderPanel : PanelControl {}
}
