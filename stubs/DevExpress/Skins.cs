// Stands in for DevExpress WinForms (DevExpress.Skins): a skin is a name, a table of the colours
// it paints in place of system colours, and sized elements. Only the members the project's code
// calls, written from those callers; a skin here has no art, so its colour table starts empty.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Skins
{
    public interface ISkinProvider
    {
        string SkinName { get; }
    }

    public class Skin
    {
        private static readonly Dictionary<string, Skin> s_skins = new Dictionary<string, Skin>();
        private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, SkinElement> m_elements = new Dictionary<string, SkinElement>();

        private Skin(string aName)
        {
            Name = aName;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The skin's colours, keyed by the name of the system colour each replaces ("ControlText").
        /// </summary>
        public IDictionary<string, Color> Colors
        {
            get { return m_colors; }
        }

        public SkinElement this[string aElementName]
        {
            get
            {
                SkinElement element;
                return m_elements.TryGetValue(aElementName, out element) ? element : null;
            }
        }

        /// <summary>
        /// A system colour the skin has a colour for becomes the skin's; any other colour is kept.
        /// </summary>
        public Color TranslateColor(Color aColor)
        {
            Color skinColor;
            if (aColor.IsSystemColor && m_colors.TryGetValue(aColor.Name, out skinColor))
                return skinColor;
            return aColor;
        }

        internal void AddElement(string aName, Size aMinSize)
        {
            if (!m_elements.ContainsKey(aName))
                m_elements.Add(aName, new SkinElement(aMinSize));
        }

        internal static Skin Get(ISkinProvider aProvider)
        {
            lock (s_skins)
            {
                Skin skin;
                if (!s_skins.TryGetValue(aProvider.SkinName, out skin))
                {
                    skin = new Skin(aProvider.SkinName);
                    s_skins.Add(skin.Name, skin);
                }
                return skin;
            }
        }
    }

    public class SkinElement
    {
        internal SkinElement(Size aMinSize)
        {
            Size = new SkinElementSize {MinSize = aMinSize};
        }

        public SkinElementSize Size { get; private set; }
    }

    public class SkinElementSize
    {
        public Size MinSize { get; set; }
    }

    public static class CommonSkins
    {
        public static Skin GetSkin(ISkinProvider aProvider)
        {
            return Skin.Get(aProvider);
        }
    }

    public static class FormSkins
    {
        public const string SkinFormFrameLeft = "FormFrameLeft";

        /// <summary>
        /// The skin with its form frame, which is as wide as the system's sizing frame.
        /// </summary>
        public static Skin GetSkin(ISkinProvider aProvider)
        {
            Skin skin = Skin.Get(aProvider);
            skin.AddElement(SkinFormFrameLeft, new Size(SystemInformation.FrameBorderSize.Width, 0));
            return skin;
        }
    }
}
