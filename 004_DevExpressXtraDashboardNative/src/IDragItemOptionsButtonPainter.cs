/*
 * Painter that turns given bounds into the options button's actual bounds.
 */
using System.Drawing;
namespace DevExpress.XtraDashboard.Native {
    public interface IDragItemOptionsButtonPainter : IDragAreaPainterBase {
        Rectangle GetActualBounds(Rectangle bounds);
    }
}
