/*
 * Contract for a source of items shown in a control: it exposes the control, the item collection
 * and layout metrics (proportions, margin, minimum width, border proportion), accepts a new size,
 * declares BeginUpdate and EndUpdate as a pair, and raises Changed and Painted events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System.Drawing.Drawing2D;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
using DevExpress.XtraDashboard.Utils;
namespace DevExpress.XtraDashboard.Native {
    public interface IContentProvider {
        Control ContentControl { get; }
        ICollection Items { get; }
        Size ItemProportions { get; }
        Size ItemMargin { get; }
        int ItemMinWidth { get; }
        decimal BorderProportion { get; }
        void SetSize(Size size);
        void BeginUpdate();
        void EndUpdate();
        event EventHandler<ContentProviderEventArgs> Changed;
        event EventHandler<PaintEventArgs> Painted;
    }
}
