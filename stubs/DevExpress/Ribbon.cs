// Stands in for DevExpress WinForms (DevExpress.XtraBars.Ribbon): a ribbon with only its animation
// settings, the members the project's code calls. The stand-in draws no ribbon and animates nothing.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonControl : Control
    {
        private readonly RibbonOptionsAnimation m_optionsAnimation = new RibbonOptionsAnimation();

        public int ApplicationButtonAnimationLength { get; set; }
        public int GalleryAnimationLength { get; set; }
        public int GroupAnimationLength { get; set; }
        public int ItemAnimationLength { get; set; }
        public int PageAnimationLength { get; set; }

        public RibbonOptionsAnimation OptionsAnimation
        {
            get { return m_optionsAnimation; }
        }
    }

    public class RibbonOptionsAnimation
    {
        public DefaultBoolean PageCategoryShowAnimation { get; set; }
    }
}
