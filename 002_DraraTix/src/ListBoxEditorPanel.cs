/*
 * Keeps its own list of cListItem entries apart from the DevExpress list box. Callers fill that
 * list with AddItem or ClearItems and then call RefreshData to copy it into the list box, keeping
 * the selection by ID. Every selection change goes through lbxItems_SelectedIndexChanged:
 * OnSelectedItemChanging subscribers can veto it, a vetoed change is reverted, and otherwise the
 * name label is updated and OnSelectedItemChanged fires. Draw and display-text hooks let
 * subscribers restyle or rename items. A designer class makes the two content panels editable at
 * design time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DraraTix.Properties;

namespace DraraTix
{
    [Designer(typeof (ListBoxRecordEditorPanel_Designer))]
    public partial class ListBoxEditorPanel : XtraUserControl
    {
        /// <summary>
        /// This is a counter rather than a flag so suppressions can nest; the Changing and Changed
        /// events in the handler are raised only while it is zero.
        /// </summary>
        private int m_suppressEvents;

        /// <summary>
        /// The handlers index this list with list-box indexes, so the two match only after
        /// RefreshData has copied it in.
        /// </summary>
        private List<cListItem> m_items = new List<cListItem>();
        /// <summary>
        /// Reverting a vetoed change sets SelectedIndex, which fires the handler again; this flag
        /// makes that nested call return at once.
        /// </summary>
        private bool m_in_SelectedIndexChanged;
        /// <summary>
        /// Last accepted list-box index, or -1 for none; a vetoed change returns to it.
        /// </summary>
        private int m_currentIndex = -1;

        public List<cListItem> Items
        {
            get { return m_items; }
        }

        public delegate void del_SelectedItemChanging(Object Sender, cListItem CurrentItem, cListItem NewItem, ref bool AllowChange);

        public event del_SelectedItemChanging OnSelectedItemChanging;
        public event EventHandler OnSelectedItemChanged;

        public delegate void del_CustomDrawItem(Object Sender, cListItem Item, ref FontStyle? aFontStyle, ref Color? aForeColor, ref Color? aBackColor);

        public event del_CustomDrawItem OnCustomDrawItem;

        public delegate void del_CustomGetItemDisplayText(Object Sender, cListItem Item, ref String DisplayText);

        public event del_CustomGetItemDisplayText OnCustomGetItemDisplayText;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
        public Panel ContentPanel
        {
            get { return pnlContent; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance")]
        public PanelControl ContentHeaderPanel
        {
            get { return pnlContentHeader; }
        }

        public ListBoxControl ListBox
        {
            get { return lbxItems; }
        }

        /// <summary>
        /// Keyed only by style, so the font first built for a style is reused even if the item's
        /// base font differs later.
        /// </summary>
        private Dictionary<FontStyle, Font> m_cachedFonts = new Dictionary<FontStyle, Font>();

        public string RecordDescription
        {
            get { return lbRecordDesc.Text; }
            set { lbRecordDesc.Text = value; }
        }

        public int SplitPosition
        {
            get { return panel1.Width; }
            set { panel1.Width = value; }
        }

        public ListBoxEditorPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Captures the selected ID before clearing the list box, rebuilds the items, then restores
        /// that selection by ID or falls back to the first item.
        /// </summary>
        public void RefreshData()
        {
            m_suppressEvents++;

            var lastSelectedItem = SelectedID;
            try
            {
                lbxItems.BeginUpdate();

                lbxItems.Items.Clear();

                foreach (var item in m_items)
                {
                    lbxItems.Items.Add(item);
                }

                lbxItems.EndUpdate();

                //recreate the selection, if possible
                SelectedID = lastSelectedItem;

                //if nothing is selected then select the first entry, if possible
                if (lbxItems.Items.Count > 0 && SelectedID < 0)
                    lbxItems.SelectedItem = lbxItems.Items[0];

                // Syncs the accepted index with what the rebuild left selected, so the next user
                // change reports the right current item.
                m_currentIndex = lbxItems.SelectedIndex;
            }
            finally
            {
                m_suppressEvents--;
            }

            // Because events were muted during the rebuild, one Changed event is raised here if
            // the ID moved. For example, if ID 7 was selected but is gone and ID 3 is now first,
            // the change 7 to 3 raises it. Empty before and after gives -1 to -1, so no event.
            if (lastSelectedItem != SelectedID)
            {
                if (OnSelectedItemChanged != null)
                    OnSelectedItemChanged(this, EventArgs.Empty);
            }
        }

        public cListItem SelectedItem
        {
            get { return lbxItems.SelectedItem as cListItem; }
            set { lbxItems.SelectedItem = value; }
        }

        public long SelectedID
        {
            // Returns -1 when nothing is selected, so an item whose ID is -1 looks the same as no
            // selection.
            get { return SelectedItem != null ? SelectedItem.ID : -1; }
            set
            {
                // The first item with a matching ID is selected; if none matches, the current
                // selection is left as it is.
                foreach (var item in m_items)
                {
                    if (item.ID == value)
                    {
                        SelectedItem = item;
                        break;
                    }
                }
            }
        }

        public string SelectedName
        {
            get { return SelectedItem != null ? SelectedItem.Caption : ""; }
        }

        private void lbxItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_in_SelectedIndexChanged)
                return;

            m_in_SelectedIndexChanged = true;
            try
            {
                // An index of -1 makes the lookup throw, and the empty catch turns that into a
                // null item, so subscribers receive null for "no item".
                var currIndex = m_currentIndex;
                var newIndex = lbxItems.SelectedIndex;
                cListItem currentItem = null;
                cListItem newItem = null;

                try
                {
                    currentItem = m_items[currIndex];
                }
                catch (Exception) {}
                try
                {
                    newItem = m_items[newIndex];
                }
                catch (Exception) {}

                bool allowChange = true;
                // A veto can only come from subscribers while events are not suppressed; during
                // RefreshData every change is accepted.
                if (m_suppressEvents == 0 && OnSelectedItemChanging != null)
                    OnSelectedItemChanging(this, currentItem, newItem, ref allowChange);

                if (!allowChange)
                {
                    // Restores the previous index; the re-entry flag stops this from raising a
                    // second Changing event.
                    lbxItems.SelectedIndex = m_currentIndex;
                    return;
                }

                m_currentIndex = lbxItems.SelectedIndex;

                // ToString of a cListItem is its Caption.
                lbRecordName.Text = lbxItems.SelectedItem != null ? lbxItems.SelectedItem.ToString() : "";

                if (m_suppressEvents == 0 && OnSelectedItemChanged != null)
                    OnSelectedItemChanged(this, EventArgs.Empty);
            }
            finally
            {
                m_in_SelectedIndexChanged = false;
            }
        }

        public void ClearItems()
        {
            m_items.Clear();
        }

        public void AddItem(long aID, String aCaption, String aTag = "")
        {
            m_items.Add(new cListItem(aID, aCaption, aTag));
        }

        private void lbxItems_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if (OnCustomDrawItem != null)
            {
                var fStyle = new FontStyle?();
                var foreColor = new Color?();
                var backColor = new Color?();

                OnCustomDrawItem(this, e.Item as cListItem, ref fStyle, ref foreColor, ref backColor);

                if (fStyle != null)
                {
                    if (!m_cachedFonts.ContainsKey(fStyle.Value))
                    {
                        var font = new Font(e.Appearance.Font, fStyle.Value);
                        m_cachedFonts.Add(fStyle.Value, font);
                    }
                    e.Appearance.Font = m_cachedFonts[fStyle.Value];
                }

                // Custom colours apply only to unselected items, so the selection highlight stays
                // visible.
                if ((e.State & DrawItemState.Selected) == 0)
                {
                    if (foreColor != null)
                        e.Appearance.ForeColor = foreColor.Value;
                    if (backColor != null)
                        e.Appearance.BackColor = backColor.Value;
                }
            }
        }

        private void lbxItems_CustomItemDisplayText(object sender, CustomItemDisplayTextEventArgs e)
        {
            // The default text is taken from m_items by list-box index, and the bounds check skips
            // indexes beyond that list.
            if (OnCustomGetItemDisplayText != null && e.Index < m_items.Count)
            {
                var displayText = m_items[e.Index].Caption;
                OnCustomGetItemDisplayText(this, m_items[e.Index], ref displayText);
                e.DisplayText = displayText;
            }
        }

        private void lbxItems_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right-click selects the item under the pointer through the normal
                // SelectedIndexChanged path, so it can be vetoed too. A click on empty space finds
                // no item and leaves the selection as it is.
                var viewInfo = lbxItems.GetViewInfo() as BaseListBoxViewInfo;
                var itemInfo = viewInfo.GetItemInfoByPoint(e.Location);
                
                if (itemInfo != null)
                    lbxItems.SelectedIndex = itemInfo.Index;
            }
        }
    }

    /// <summary>
    /// List entry matched by ID when selection is restored; its Caption serves as display text
    /// through ToString.
    /// </summary>
    public class cListItem
    {
        public long ID { get; set; }
        public String Caption { get; set; }
        public String Tag { get; set; }

        public override string ToString()
        {
            return Caption;
        }

        public cListItem(long aID, String aCaption, String aTag = "")
        {
            ID = aID;
            Caption = aCaption;
            Tag = aTag;
        }
    }

    /// <summary>
    /// EnableDesignMode exposes the content panel and header panel under their property names, so
    /// controls can be placed on them in the designer of a form that hosts this panel.
    /// </summary>
    public class ListBoxRecordEditorPanel_Designer : ParentControlDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            if (Control is ListBoxEditorPanel)
            {
                EnableDesignMode(((ListBoxEditorPanel) Control).ContentPanel, "ContentPanel");
                EnableDesignMode(((ListBoxEditorPanel) Control).ContentHeaderPanel, "ContentHeaderPanel");
            }
        }

        public ListBoxRecordEditorPanel_Designer() {}
    }
}
