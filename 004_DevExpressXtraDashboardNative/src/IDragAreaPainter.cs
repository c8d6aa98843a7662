/*
 * Extends the base drag-area painter with a section indent and section header color.
 */
using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;
using System.Drawing;
using DevExpress.Utils.Paint;
namespace DevExpress.XtraDashboard.Native {
    public interface IDragAreaPainter : IDragAreaPainterBase {
        int SectionIndent { get; }
        Color SectionHeaderColor { get; }
    }
}
