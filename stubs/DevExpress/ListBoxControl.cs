// Stands in for DevExpress WinForms (DevExpress.XtraEditors list box): a WinForms list box that
// paints each item itself, asking CustomItemDisplayText for the text and DrawItem for the font and
// colours. Only the members the project's code calls, written from those callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    public delegate void CustomItemDisplayTextEventHandler(object sender, CustomItemDisplayTextEventArgs e);

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(object aItem, DrawItemState aState, AppearanceObject aAppearance)
        {
            Item = aItem;
            State = aState;
            Appearance = aAppearance;
        }

        public object Item { get; private set; }
        public DrawItemState State { get; private set; }

        /// <summary>
        /// The font and colours the item is painted with once the handlers return.
        /// </summary>
        public AppearanceObject Appearance { get; private set; }
    }

    public class CustomItemDisplayTextEventArgs : EventArgs
    {
        public CustomItemDisplayTextEventArgs(int aIndex, string aDisplayText)
        {
            Index = aIndex;
            DisplayText = aDisplayText;
        }

        public int Index { get; private set; }
        public string DisplayText { get; set; }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public ListBoxControl()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public new event ListBoxDrawItemEventHandler DrawItem;
        public event CustomItemDisplayTextEventHandler CustomItemDisplayText;

        public void BeginInit() {}

        public void EndInit() {}

        public BaseListBoxViewInfo GetViewInfo()
        {
            return new BaseListBoxViewInfo(this);
        }

        protected override ObjectCollection CreateItemCollection()
        {
            return new ItemCollection(this);
        }

        /// <summary>
        /// Clearing the items while one is selected raises SelectedIndexChanged, as the DevExpress
        /// list box does when it drops the selection; Mono's collection raises nothing.
        /// </summary>
        private class ItemCollection : ObjectCollection
        {
            private readonly ListBoxControl m_owner;

            public ItemCollection(ListBoxControl aOwner) : base(aOwner)
            {
                m_owner = aOwner;
            }

            public override void Clear()
            {
                bool hadSelection = m_owner.SelectedIndex >= 0;
                base.Clear();
                if (hadSelection)
                    m_owner.OnSelectedIndexChanged(EventArgs.Empty);
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
                return;

            object item = Items[e.Index];
            var textArgs = new CustomItemDisplayTextEventArgs(e.Index, GetItemText(item));
            if (CustomItemDisplayText != null)
                CustomItemDisplayText(this, textArgs);

            // Mono's DrawItemEventArgs gives no highlight back colour, so the selection colours are
            // chosen here.
            bool selected = (e.State & DrawItemState.Selected) != 0;
            var appearance = new AppearanceObject
            {
                Font = Font,
                ForeColor = selected ? SystemColors.HighlightText : ForeColor,
                BackColor = selected ? SystemColors.Highlight : BackColor
            };
            if (DrawItem != null)
                DrawItem(this, new ListBoxDrawItemEventArgs(item, e.State, appearance));

            using (var back = new SolidBrush(appearance.BackColor))
                e.Graphics.FillRectangle(back, e.Bounds);
            TextRenderer.DrawText(e.Graphics, textArgs.DisplayText, appearance.Font, e.Bounds, appearance.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseListBoxViewInfo
    {
        private readonly ListBox m_listBox;

        internal BaseListBoxViewInfo(ListBox aListBox)
        {
            m_listBox = aListBox;
        }

        /// <summary>
        /// The item under a point in the list box's client space, or null over empty space.
        /// </summary>
        public ItemInfo GetItemInfoByPoint(Point aPoint)
        {
            int index = m_listBox.IndexFromPoint(aPoint);
            return index < 0 ? null : new ItemInfo(index);
        }

        public class ItemInfo
        {
            internal ItemInfo(int aIndex)
            {
                Index = aIndex;
            }

            public int Index { get; private set; }
        }
    }
}
