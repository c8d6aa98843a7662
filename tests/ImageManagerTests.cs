/*
 * Checks the image lists filled by the shared cImageManager.Manager. Each Init method fills an
 * empty ImageList with a set count of images at a set size. Colour lists scaled to a given size
 * are cached under a key made of the kind, the size and the colour. GetImage scales an image only
 * when a different size is asked for.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TalnoNo;
using Xunit;

public class ImageManagerTests
{
    [Fact]
    public void EachInitFillsAnEmptyListWithItsCountAndSize()
    {
        var m = cImageManager.Manager;
        // Each case pairs an init method with its expected image count and size; the mono list is
        // requested at 64.
        var cases = new (Action<ImageList> init, int count, int w, int h)[]
        {
            (m.InitImages16, 185, 16, 16), (m.InitImages24, 129, 24, 24), (m.InitImages32, 129, 32, 32),
            (m.InitChartImages, 14, 16, 16), (m.InitFaceImages16, 9, 16, 16), (m.InitFaceImages32, 9, 32, 32),
            (l => m.InitImageList_Mono(l, 64), 89, 64, 64),
        };
        foreach (var c in cases)
        {
            var list = new ImageList();
            c.init(list);
            Assert.Equal(c.count, list.Images.Count);
            Assert.Equal(new Size(c.w, c.h), list.ImageSize);
        }
    }

    [Fact]
    public void ScaledColourListIsBuiltOnceAtASizeAndReused()
    {
        var m = cImageManager.Manager;
        var first = new ImageList();
        m.InitImageList_Color(first, 48, Color.White);
        Assert.Equal(89, first.Images.Count);
        Assert.Equal(new Size(48, 48), first.Images[88].Size);

        // a second call at 48 gets the cached set instead of scaling again
        var cache = (System.Collections.Generic.Dictionary<string, ImageList>)typeof(cImageManager)
            .GetField("m_cachedImageLists", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(m);
        var cached = cache["Color_48_FFFFFFFF"];
        var second = new ImageList();
        m.InitImageList_Color(second, 48, Color.White);
        Assert.Equal(89, second.Images.Count);
        // The second call leaves the same cached ImageList in place, so the set was not scaled
        // again.
        Assert.Same(cached, cache["Color_48_FFFFFFFF"]);
        Assert.Equal(new Size(48, 48), cached.ImageSize);
    }

    [Fact]
    public void GetImageScalesOnlyWhenAsked()
    {
        var m = cImageManager.Manager;
        // At the list's own size of 16 the image stays 16×16, while asking for 40 scales it to
        // 40×40.
        Assert.Equal(new Size(16, 16), m.GetImage(m.images16, 184, 16).Size);
        Assert.Equal(new Size(40, 40), m.GetImage(m.images16, 3, 40).Size);
    }
}
