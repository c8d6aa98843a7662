/*
 * Label for caption bars that draws text in a 14-point font of the default appearance's font
 * family, colored with the current skin's control-text or gray-text color. The font and color are
 * reapplied when GrayText changes, when the label gets a parent and when its look and feel
 * changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using ZenleVo.Extensions;

namespace DraraTix
{
    public class CaptionLabel: LabelControl
    {
        private bool m_grayText;

        public CaptionLabel()
        {
            Font = GetPanelCaptionFont();
        }

        [DefaultValue(false)]
        public bool GrayText
        {
            get { return m_grayText; }
            set
            {
                m_grayText = value;
                UpdateStyle();
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null)
            {
                // Reading Handle creates the parent's window handle if it does not exist yet,
                // before the style is reapplied.
                var handle = Parent.Handle;
                UpdateStyle();
            }
        }

        protected override void OnLookAndFeelChanged(object sender, EventArgs e)
        {
            base.OnLookAndFeelChanged(sender, e);
            UpdateStyle();
        }

        private void UpdateStyle()
        {
            this.InvokeIfRequired(() =>
            {
                Font = GetPanelCaptionFont();
            });
        }


        /// <summary>
        /// Besides returning a new font, this sets ForeColor as a side effect, so every call also
        /// refreshes the text color from m_grayText; the constructor's call runs while m_grayText
        /// is still false and so uses the control-text color.
        /// </summary>
        private Font GetPanelCaptionFont()
        {
            UserLookAndFeel lookAndFeel = UserLookAndFeel.Default ?? LookAndFeel.ActiveLookAndFeel;
            Skin skin = CommonSkins.GetSkin(lookAndFeel);
            Color foreColor = skin.TranslateColor(m_grayText ? SystemColors.GrayText : SystemColors.ControlText);
            ForeColor = foreColor;
            return new Font(AppearanceObject.DefaultFont.FontFamily, 14f);
        }
    }
}
