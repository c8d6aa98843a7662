// Stands in for DevExpress WinForms (DevExpress.XtraEditors): user control, panel, label, splitter,
// style controller and editor base, built on the WinForms controls, with only the members the
// project's code calls. Written from those callers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl {}

    /// <summary>
    /// Panel that follows the default look and feel: a skin change repaints it through
    /// OnLookAndFeelChanged.
    /// </summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            LookAndFeel.StyleChanged += OnLookAndFeelChanged;
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return UserLookAndFeel.Default; }
        }

        public void BeginInit() {}

        public void EndInit() {}

        protected virtual void OnLookAndFeelChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                LookAndFeel.StyleChanged -= OnLookAndFeelChanged;
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Label sized to its text. Its font and text colour are those of Appearance where Options
    /// says so; setting Font or ForeColor sets them there. A skin change of the default look and
    /// feel reaches OnLookAndFeelChanged.
    /// </summary>
    public class LabelControl : Label
    {
        private readonly AppearanceObject m_appearance = new AppearanceObject();

        public LabelControl()
        {
            AutoSize = true;
            m_appearance.Changed += Appearance_Changed;
            LookAndFeel.StyleChanged += OnLookAndFeelChanged;
        }

        public AppearanceObject Appearance
        {
            get { return m_appearance; }
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return UserLookAndFeel.Default; }
        }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                m_appearance.Font = value;
                m_appearance.Options.UseFont = true;
            }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                m_appearance.ForeColor = value;
                m_appearance.Options.UseForeColor = true;
            }
        }

        protected virtual void OnLookAndFeelChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void Appearance_Changed(object sender, EventArgs e)
        {
            if (m_appearance.Options.UseFont && m_appearance.Font != null)
                base.Font = m_appearance.Font;
            if (m_appearance.Options.UseForeColor)
                base.ForeColor = m_appearance.ForeColor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                LookAndFeel.StyleChanged -= OnLookAndFeelChanged;
            base.Dispose(disposing);
        }
    }

    public class SplitterControl : Splitter {}

    public class StyleController : Component
    {
        public UserLookAndFeel LookAndFeel
        {
            get { return UserLookAndFeel.Default; }
        }
    }

    /// <summary>
    /// Text editor whose Properties hold the appearance it has when read-only.
    /// </summary>
    public class BaseEdit : TextBox
    {
        private readonly RepositoryItem m_properties = new RepositoryItem();

        public RepositoryItem Properties
        {
            get { return m_properties; }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem
    {
        private readonly AppearanceObject m_appearanceReadOnly = new AppearanceObject();

        public AppearanceObject AppearanceReadOnly
        {
            get { return m_appearanceReadOnly; }
        }
    }
}
