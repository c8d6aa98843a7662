/*
 * Shared painter contract of an ObjectPainter and horizontal margins, extended by the area, group
 * and options-button painters.
 */
using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
namespace DevExpress.XtraDashboard.Native {
    public interface IDragAreaPainterBase {
        ObjectPainter ObjectPainter { get; }
        int HorizontalMargins { get; }
    }
}
