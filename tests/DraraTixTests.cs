/*
 * Hosts DraraTix controls on a real Windows Forms form and pumps the message loop so that layout,
 * timers and painting actually run. Each test gets a new form. Dispose closes it and resets the
 * default look-and-feel skin name and skin colours, which are process-wide and which some tests
 * change. The tests cover CaptionBar's caption layout, flash blinking and skin-dependent bottom
 * line. They also cover ListBoxEditorPanel's selection keeping, veto, custom drawing and
 * right-click handling, plus two cMisc helpers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DraraTix;
using Xunit;

// 002 DraraTix controls on the DevExpress stand-in, shown on a form (run under xvfb-run).
public class DraraTixTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own form.
    /// </summary>
    readonly Form form = new Form { Size = new Size(800, 560) };

    public void Dispose()
    {
        form.Dispose();
        // The default look-and-feel is shared by every test, so its skin name and colours are put
        // back here.
        UserLookAndFeel.Default.SkinName = "Default";
        CommonSkins.GetSkin(UserLookAndFeel.Default).Colors.Clear();
    }

    /// <summary>
    /// Calls DoEvents until ms milliseconds pass or until returns true; timers such as the flash
    /// only fire while messages are processed this way. The 10 ms sleep keeps the loop from
    /// spinning.
    /// </summary>
    static void Pump(int ms, Func<bool> until = null)
    {
        var sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < ms && (until == null || !until()))
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Showing the form and pumping for 100 ms creates handles and completes layout before any
    /// assertion reads sizes or colours.
    /// </summary>
    T Show<T>(T control) where T : Control
    {
        form.Controls.Add(control);
        form.Show();
        Pump(100);
        return control;
    }

    static CaptionLabel Caption(CaptionBar bar)
    {
        // Single throws if the bar does not contain exactly one CaptionLabel.
        return bar.Controls.OfType<CaptionLabel>().Single();
    }

    [Fact]
    public void CaptionBar_ShowsCaptionAndImage_CaptionRightGrowsWithCaption()
    {
        var image = new Bitmap(24, 24);
        var bar = Show(new CaptionBar { Dock = DockStyle.Top, CaptionImage = image });
        // The ampersand stays literal in the label's Text.
        bar.CaptionText = "A&B";
        Pump(50);
        var label = Caption(bar);
        var picture = bar.Controls.OfType<PictureBox>().Single();
        Assert.True(label.Visible && picture.Visible);
        Assert.Same(image, picture.Image);
        Assert.Equal("A&B", label.Text);
        Assert.True(label.Width > 0 && label.Height > 0 && label.Right <= bar.Width);
        Assert.Equal(14f, label.Font.Size);

        // GetCaptionRightPt follows the caption's width, so a much longer caption moves it right
        // by more than 50 pixels.
        int shortRight = bar.GetCaptionRightPt();
        bar.CaptionText = "A&B and a much longer caption";
        int longRight = bar.GetCaptionRightPt();
        Assert.True(shortRight > label.Left, shortRight.ToString());
        Assert.True(longRight > shortRight + 50, shortRight + " " + longRight);
    }

    [Fact]
    public void CaptionBar_Flash_BlinksRedAndEndsOnTheSkinsTextColour()
    {
        // The skin colours are set before the bars are built: a normal caption takes ControlText,
        // and one with GrayText set takes GrayText.
        var skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
        skin.Colors["ControlText"] = Color.Navy;
        skin.Colors["GrayText"] = Color.Olive;
        var bar = Show(new CaptionBar { Dock = DockStyle.Top, CaptionText = "Normal" });
        var grayBar = Show(new CaptionBar { Dock = DockStyle.Top, CaptionText = "Gray", GrayText = true });
        Assert.Equal(Color.Navy, Caption(bar).ForeColor);
        Assert.Equal(Color.Olive, Caption(grayBar).ForeColor);

        bar.Flash();
        grayBar.Flash();
        // Waits up to 1.5 s for the red phase of the blink.
        Pump(1500, () => Caption(bar).ForeColor == Color.Red);
        Assert.Equal(Color.Red, Caption(bar).ForeColor);
        bar.Flash(); // ignored while flashing: a second timer would keep blinking past the end
        // After a further 3.3 s the blinking has ended, and each caption is back on its own skin
        // colour.
        Pump(3300);
        Assert.Equal(Color.Navy, Caption(bar).ForeColor);
        Assert.Equal(Color.Olive, Caption(grayBar).ForeColor);
        // The extra 800 ms checks that no blink comes after the end.
        Pump(800);
        Assert.Equal(Color.Navy, Caption(bar).ForeColor);

        bar.Flash(); // allowed again once the blinks ended
        Pump(1500, () => Caption(bar).ForeColor == Color.Red);
        Assert.Equal(Color.Red, Caption(bar).ForeColor);
    }

    [Theory]
    [InlineData("Seven Classic", true)]
    [InlineData("Default", false)]
    public void CaptionBar_BottomLineShowsOnlyUnderSevenSkins(string skinName, bool lineShown)
    {
        // The skin is set before the bar is built; the bottom-docked panel is visible only under
        // "Seven Classic".
        UserLookAndFeel.Default.SkinName = skinName;
        var bar = Show(new CaptionBar { Dock = DockStyle.Top });
        var line = bar.Controls.OfType<Panel>().Single(p => p.Dock == DockStyle.Bottom);
        Assert.Equal(lineShown, line.Visible);
    }

    /// <summary>
    /// Items added here are not shown until RefreshData is called.
    /// </summary>
    ListBoxEditorPanel NewPanel(params long[] ids)
    {
        var panel = Show(new ListBoxEditorPanel { Dock = DockStyle.Fill });
        foreach (var id in ids)
            panel.AddItem(id, "Item " + id);
        return panel;
    }

    [Fact]
    public void ListBoxEditorPanel_RefreshData_KeepsSelectedIdElseFirst_RaisesChangedOnlyOnIdChange()
    {
        var panel = NewPanel(1, 2, 3);
        int changed = 0;
        panel.OnSelectedItemChanged += (s, e) => changed++;

        // With nothing selected, the first refresh picks the first ID, raises the changed event
        // once and shows that item's name.
        panel.RefreshData();
        Assert.Equal(1, panel.SelectedID);
        Assert.Equal(1, changed);
        Assert.Equal("Item 1", panel.lbRecordName.Text);

        panel.SelectedID = 2;
        Assert.Equal(2, changed);
        Assert.Equal("Item 2", panel.lbRecordName.Text);

        // ID 2 is still present after the refill, so it stays selected without a changed event,
        // though the label picks up the new name.
        panel.ClearItems();
        panel.AddItem(5, "Item 5");
        panel.AddItem(2, "Item 2 renamed");
        panel.RefreshData();
        Assert.Equal(2, panel.SelectedID);
        Assert.Equal(2, changed);
        Assert.Equal("Item 2 renamed", panel.lbRecordName.Text);

        // ID 2 has gone, so the first item, 7, is selected and the event fires.
        panel.ClearItems();
        panel.AddItem(7, "Item 7");
        panel.AddItem(8, "Item 8");
        panel.RefreshData();
        Assert.Equal(7, panel.SelectedID);
        Assert.Equal(3, changed);
        Assert.Equal("Item 7", panel.SelectedName);

        // An empty list gives ID -1 with empty name and label, and this change also raises the
        // event.
        panel.ClearItems();
        panel.RefreshData();
        Assert.Equal(-1, panel.SelectedID);
        Assert.Equal(4, changed);
        Assert.Equal("", panel.SelectedName);
        Assert.Equal("", panel.lbRecordName.Text);
    }

    [Fact]
    public void ListBoxEditorPanel_VetoedSelectionChange_PutsSelectionBack()
    {
        var panel = NewPanel(1, 2, 3);
        panel.RefreshData();
        var asked = new List<string>();
        bool allow = false;
        int changed = 0;
        // The changing handler receives the current and next items and can veto the change through
        // the ref flag.
        panel.OnSelectedItemChanging += (object s, cListItem current, cListItem next, ref bool allowChange) =>
        {
            asked.Add(current.Caption + ">" + next.Caption);
            allowChange = allow;
        };
        panel.OnSelectedItemChanged += (s, e) => changed++;

        // A vetoed change restores the ID, the list index and the label, and raises no changed
        // event.
        panel.SelectedID = 3;
        Assert.Equal(1, panel.SelectedID);
        Assert.Equal(0, panel.ListBox.SelectedIndex);
        Assert.Equal("Item 1", panel.lbRecordName.Text);
        Assert.Equal(0, changed);

        allow = true;
        panel.SelectedID = 3;
        Assert.Equal(3, panel.SelectedID);
        Assert.Equal("Item 3", panel.lbRecordName.Text);
        Assert.Equal(1, changed);
        // The handler is asked once per attempt, both times from Item 1, because the first attempt
        // was undone.
        Assert.Equal(new[] { "Item 1>Item 3", "Item 1>Item 3" }, asked);
    }

    [Fact]
    public void ListBoxEditorPanel_CustomDisplayTextAndDrawItem_ReachThePaintedItems()
    {
        var panel = NewPanel(1, 2, 3);
        // An empty display text hides the text of items 1 and 2.
        panel.OnCustomGetItemDisplayText += (object s, cListItem item, ref string text) =>
        {
            if (item.ID != 3)
                text = "";
        };
        // Every item is asked to draw bold on a lime background.
        panel.OnCustomDrawItem += (object s, cListItem item, ref FontStyle? style, ref Color? fore, ref Color? back) =>
        {
            style = FontStyle.Bold;
            back = Color.Lime;
        };
        var fonts = new Dictionary<long, Font>();
        // Records the font each item was actually painted with.
        panel.ListBox.DrawItem += (s, e) => fonts[((cListItem) e.Item).ID] = e.Appearance.Font;
        panel.RefreshData();

        var lb = panel.ListBox;
        var bmp = new Bitmap(lb.Width, lb.Height);
        // Paints the list to a bitmap and gathers the colours in the first 120 pixels of each
        // item's row, skipping the row's top and bottom pixel lines.
        lb.DrawToBitmap(bmp, new Rectangle(0, 0, lb.Width, lb.Height));
        Func<int, HashSet<Color>> colours = index =>
        {
            var set = new HashSet<Color>();
            var r = lb.GetItemRectangle(index);
            for (int x = r.Left; x < Math.Min(r.Right, 120); x++)
                for (int y = r.Top + 1; y < r.Bottom - 1; y++)
                    set.Add(bmp.GetPixel(x, y));
            return set;
        };
        // Item 1 is selected: its highlight stays, no text. Item 2: lime, no text. Item 3: lime with text.
        Assert.DoesNotContain(Color.FromArgb(255, Color.Lime), colours(0));
        Assert.Equal(new[] { Color.FromArgb(255, Color.Lime) }, colours(1));
        Assert.Contains(Color.FromArgb(255, Color.Lime), colours(2));
        // More than one colour in item 3's row means its text was drawn over the lime.
        Assert.True(colours(2).Count > 1);
        // The bold style reaches the selected item as well as the others.
        Assert.True(fonts[1].Bold && fonts[3].Bold);
    }

    [Fact]
    public void ListBoxEditorPanel_RightClick_SelectsItemUnderMouse_EmptySpaceKeepsSelection()
    {
        var panel = NewPanel(1, 2, 3);
        panel.RefreshData();
        var lb = panel.ListBox;
        // OnMouseDown is protected, so it is called through reflection to raise a right-click
        // without real input.
        var onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
        Action<Point> rightClick = p =>
            onMouseDown.Invoke(lb, new object[] { new MouseEventArgs(MouseButtons.Right, 1, p.X, p.Y, 0) });

        var third = lb.GetItemRectangle(2);
        // A right-click inside the third item's rectangle selects that item and updates the label.
        rightClick(new Point(third.Left + 5, third.Top + 2));
        Assert.Equal(3, panel.SelectedID);
        Assert.Equal("Item 3", panel.lbRecordName.Text);

        // A right-click in the empty space below the items keeps the current selection.
        rightClick(new Point(5, lb.ClientSize.Height - 3));
        Assert.Equal(3, panel.SelectedID);
    }

    [Fact]
    public void cMisc_FixReadOnlyColorsTakesSkinColours_TrimTrimsEditorText()
    {
        // FixReadOnlyColors copies the skin's WindowText and Window colours into the editor's
        // read-only fore and back colours.
        var skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
        skin.Colors["WindowText"] = Color.Maroon;
        skin.Colors["Window"] = Color.Ivory;
        var edit = new BaseEdit { Text = "  Smith, J  " };
        DraraTix.cMisc.FixReadOnlyColors(new StyleController(), edit);
        Assert.Equal(Color.Maroon, edit.Properties.AppearanceReadOnly.ForeColor);
        Assert.Equal(Color.Ivory, edit.Properties.AppearanceReadOnly.BackColor);

        // Trim removes the outer spaces from the editor text and keeps the inner ones.
        DraraTix.cMisc.Trim(edit);
        Assert.Equal("Smith, J", edit.Text);
    }
}
