/*
 * Static helpers for DevExpress controls: skin-aware colors for read-only editors and for any
 * color, the skin's form frame width, trimming an editor's text and switching off ribbon
 * animations. None keep state; each works only on its arguments or on the default look and feel.
 */
using System;
using System.Drawing;

using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;

namespace DraraTix
{
    public static class cMisc
    {
        /// <summary>
        /// Gives the editor's read-only appearance the style controller's look-and-feel versions of
        /// the system window-text and window colors, so a read-only editor uses the normal text and
        /// background colors.
        /// </summary>
        public static void FixReadOnlyColors(StyleController aStyleController, BaseEdit aEdit)
        {
            Color foreColor = LookAndFeelHelper.GetSystemColor(aStyleController.LookAndFeel, SystemColors.WindowText);
            Color backColor = LookAndFeelHelper.GetSystemColor(aStyleController.LookAndFeel, SystemColors.Window);
            aEdit.Properties.AppearanceReadOnly.ForeColor = foreColor;
            aEdit.Properties.AppearanceReadOnly.BackColor = backColor;
        }

        /// <summary>
        /// Returns the minimum width of the left frame element in the default look and feel's form
        /// skin, used as the border thickness in pixels.
        /// </summary>
        public static int GetFormBorderSize()
        {
            return FormSkins.GetSkin(UserLookAndFeel.Default)[FormSkins.SkinFormFrameLeft].Size.MinSize.Width;

        }

        /// <summary>
        /// Replaces the editor's text with the same text minus leading and trailing white space.
        /// </summary>
        public static void Trim(BaseEdit aEditor)
        {
            aEditor.Text = aEditor.Text.Trim();
        }

        /// <summary>
        /// Sets every animation length to zero and turns off the page-category show animation, so
        /// ribbon changes appear at once.
        /// </summary>
        public static void DisableRibbonControlAnimation(RibbonControl aRibbon)
        {
            aRibbon.ApplicationButtonAnimationLength = 0;
            aRibbon.GalleryAnimationLength = 0;
            aRibbon.GroupAnimationLength = 0;
            aRibbon.ItemAnimationLength = 0;
            aRibbon.PageAnimationLength = 0;
            aRibbon.OptionsAnimation.PageCategoryShowAnimation = DefaultBoolean.False;
        }

        public static Color TranslateToSkinColor(Color aColor, ISkinProvider aSkinProvider)
        {
            var skin = CommonSkins.GetSkin(aSkinProvider);
            return skin.TranslateColor(aColor);
        }

    }
}
