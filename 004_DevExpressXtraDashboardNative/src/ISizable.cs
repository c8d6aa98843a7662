/*
 * Object with settable top, left, width and height, plus a SetOffset method taking a Point.
 */
using System.Drawing;
namespace DevExpress.XtraDashboard.Native {
    public interface ISizable {
        int Top { get; set; }
        int Left { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        void SetOffset(Point offset);
    }
}
