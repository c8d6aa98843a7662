/*
 * Builds a 32-pixel-high caption header: a 24x24 picture at the left, a caption label to its right
 * and a one-pixel silver line docked along the bottom. Text, CaptionText and GrayText all pass
 * straight through to the label, so the label is the only store for the caption text and its gray
 * state. Flash alternates the label's color on a timer for a few seconds, and the bottom line is
 * shown or hidden by the skin that is active when the bar is created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using ZenleVo.Extensions;

namespace DraraTix
{
    public class CaptionBar : PanelControl
    {
        private Padding m_captionImagePadding;
        /// <summary>
        /// Set while a flash timer runs, so a second Flash call during a flash returns at once
        /// instead of starting another timer.
        /// </summary>
        private bool m_isFlashing;

        private PictureBox pbImage = new PictureBox();
        private CaptionLabel lbCaption = new CaptionLabel();
        private Panel pnlLine = new Panel();
        private AppearanceObject m_appearanceCaption = new AppearanceObject();
        public CaptionBar()
        {
            Height = 32;

            pbImage.Parent = this;
            pbImage.Size = new Size(24, 24);
            pbImage.Location = new Point(4, 4);

            lbCaption.Parent = this;
            // The label starts at x=31, just right of the image, which spans x=4 to x=28.
            lbCaption.Location = new Point(31, 4);
            lbCaption.UseMnemonic = false;

            pnlLine.Parent = this;
            pnlLine.Dock = DockStyle.Bottom;
            pnlLine.Height = 1;

            pnlLine.BackColor = Color.Silver;

            // Line visibility is decided once, from the skin active at construction; later skin
            // changes do not re-evaluate it.
            UpdateLineVisibility();
        }

        public override string Text
        {
            get { return lbCaption.Text; }
            set { lbCaption.Text = value; }
        }

        [DefaultValue(false)]
        public bool GrayText
        {
            get { return lbCaption.GrayText; }
            set { lbCaption.GrayText = value; }
        }

        public Image CaptionImage
        {
            get { return pbImage.Image; }
            set { pbImage.Image = value; }
        }

        public string CaptionText
        {
            get { return lbCaption.Text; }
            set { lbCaption.Text = value; }
        }

        public AppearanceObject AppearanceCaption
        {
            get { return m_appearanceCaption; }
        }

        public Padding CaptionImagePadding
        {
            get { return m_captionImagePadding; }
            set { m_captionImagePadding = value; }
        }

        /// <summary>
        /// Returns the x coordinate where the caption text ends, in this bar's coordinates: the
        /// label's Left plus the measured text width, truncated to an int. For example, Left 31 and
        /// a measured width of 87.6 give 118. The text is measured with the label's font, within a
        /// 1000x1000 box.
        /// </summary>
        public int GetCaptionRightPt()
        {
            var maxSize = new SizeF(1000, 1000);

            Graphics g = Graphics.FromHwnd(lbCaption.Handle);
            SizeF textSize = g.MeasureString(lbCaption.Text, lbCaption.Font, maxSize);
            g.Dispose();

            int width = (int) textSize.Width;
            return lbCaption.Left + width;
        }

        public void Flash()
        {
            if (m_isFlashing)
                return;

            m_isFlashing = true;
            // Tag holds the tick count, starting at 0; a tick fires every 500 ms.
            var ft = new Timer {Interval = 500, Tag = 0};
            ft.Tick += ft_Tick;
            ft.Start();
        }

        /// <summary>
        /// Even counts paint the caption red and odd counts restore the skin's gray-text or
        /// control-text color. Counts 0 through 5 give red, normal, red, normal, red, normal, so
        /// the flash ends on the normal color after six ticks, about three seconds. The timer is
        /// then stopped and disposed, and Flash may start again.
        /// </summary>
        private void ft_Tick(object sender, EventArgs e)
        {
            Timer t = (Timer) sender;
            int tickCount = (int) t.Tag;
            if (tickCount%2 == 0)
            {
                lbCaption.ForeColor = Color.Red;
            }
            else
            {
                UserLookAndFeel lookAndFeel = UserLookAndFeel.Default ?? LookAndFeel.ActiveLookAndFeel;
                Skin skin = CommonSkins.GetSkin(lookAndFeel);
                lbCaption.ForeColor =
                    skin.TranslateColor(GrayText ? SystemColors.GrayText : SystemColors.ControlText);

            }
            t.Tag = tickCount + 1;

            if (tickCount == 5)
            {
                m_isFlashing = false;
                t.Enabled = false;
                t.Dispose();
            }
        }

        private void UpdateLineVisibility()
        {
            UserLookAndFeel lookAndFeel = UserLookAndFeel.Default ?? LookAndFeel.ActiveLookAndFeel;
            Skin skin = CommonSkins.GetSkin(lookAndFeel);
            // The line is visible only when the active skin's name contains "Seven".
            pnlLine.Visible = skin.Name.Contains("Seven");
        }
    }
}
