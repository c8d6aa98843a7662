// Stands in for DevExpress WinForms (DevExpress.LookAndFeel): one look and feel, the default, that
// names the skin in use. Only the members the project's code calls, written from those callers.
using System;
using System.Drawing;
using DevExpress.Skins;

namespace DevExpress.LookAndFeel
{
    /// <summary>
    /// Names the skin the controls paint with. Every control and style controller shares the
    /// default one; setting SkinName raises StyleChanged, which the controls pass on as their
    /// look-and-feel change.
    /// </summary>
    public class UserLookAndFeel : ISkinProvider
    {
        private static readonly UserLookAndFeel s_default = new UserLookAndFeel();
        private string m_skinName = "Default";

        private UserLookAndFeel() {}

        public static UserLookAndFeel Default
        {
            get { return s_default; }
        }

        public event EventHandler StyleChanged;

        public UserLookAndFeel ActiveLookAndFeel
        {
            get { return this; }
        }

        public string SkinName
        {
            get { return m_skinName; }
            set
            {
                if (m_skinName == value)
                    return;
                m_skinName = value;
                if (StyleChanged != null)
                    StyleChanged(this, EventArgs.Empty);
            }
        }
    }

    public static class LookAndFeelHelper
    {
        /// <summary>
        /// The colour the look and feel's skin paints in place of a system colour.
        /// </summary>
        public static Color GetSystemColor(UserLookAndFeel aLookAndFeel, Color aColor)
        {
            return CommonSkins.GetSkin(aLookAndFeel).TranslateColor(aColor);
        }
    }
}
