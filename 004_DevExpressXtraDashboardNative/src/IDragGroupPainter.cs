/*
 * Adds group, item and button indents and a drop-indicator color to the base drag-area painter
 * contract.
 */
using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;
using System.Drawing;
using DevExpress.Utils.Paint;
namespace DevExpress.XtraDashboard.Native {
    public interface IDragGroupPainter : IDragAreaPainterBase {
        int GroupIndent { get; }
        int ItemIndent { get; }
        int ButtonIndent { get; }
        Color DropIndicatorColor { get; }
    }
}
