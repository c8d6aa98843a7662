/*
 * Three internal enums: layout direction, scroll axes, and scrolling by pixel or item.
 */
namespace DevExpress.XtraDashboard.Native {
    enum PositioningDirection { Vertical, Horizontal }

    enum ScrollMode { None, Vertical, Horizontal, Both }

    enum ScrollType { ByPixel, ByItem }
}
