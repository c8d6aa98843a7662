// Stands in for DevExpress WinForms (DevExpress.Utils): the appearance object and the three-state
// boolean, with only the members the project's code calls. Written from those callers.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    /// <summary>
    /// Font and colours a control paints with; Options says which of them the control takes over its
    /// own. Any change raises Changed.
    /// </summary>
    public class AppearanceObject
    {
        private Font m_font;
        private Color m_foreColor;
        private Color m_backColor;

        public AppearanceObject()
        {
            Options = new AppearanceOptions(this);
        }

        public static Font DefaultFont
        {
            get { return Control.DefaultFont; }
        }

        public event EventHandler Changed;

        public AppearanceOptions Options { get; private set; }

        public Font Font
        {
            get { return m_font; }
            set { m_font = value; OnChanged(); }
        }

        public Color ForeColor
        {
            get { return m_foreColor; }
            set { m_foreColor = value; OnChanged(); }
        }

        public Color BackColor
        {
            get { return m_backColor; }
            set { m_backColor = value; OnChanged(); }
        }

        internal void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    public class AppearanceOptions
    {
        private readonly AppearanceObject m_owner;
        private bool m_useFont;
        private bool m_useForeColor;

        internal AppearanceOptions(AppearanceObject aOwner)
        {
            m_owner = aOwner;
        }

        public bool UseFont
        {
            get { return m_useFont; }
            set { m_useFont = value; m_owner.OnChanged(); }
        }

        public bool UseForeColor
        {
            get { return m_useForeColor; }
            set { m_useForeColor = value; m_owner.OnChanged(); }
        }
    }
}
