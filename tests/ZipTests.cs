using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using LannoTec;
using Xunit;

public class ZipTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "ziptests_" + Guid.NewGuid().ToString("N"));

    public ZipTests() { Directory.CreateDirectory(dir); }
    public void Dispose() { Directory.Delete(dir, true); }

    [Fact]
    public void ZipFolderWithWildcardFilterAndUnzip()
    {
        var src = Path.Combine(dir, "src");
        Directory.CreateDirectory(src);
        File.WriteAllText(Path.Combine(src, "a.txt"), "alpha");
        File.WriteAllText(Path.Combine(src, "b.txt"), "beta");
        File.WriteAllText(Path.Combine(src, "c.log"), "gamma");
        var zip = Path.Combine(dir, "out.zip");
        cZip.Zip(zip, src, false, "*.txt");
        var dst = Path.Combine(dir, "dst");
        cZip.Unzip(zip, dst);
        Assert.Equal(new[] { "a.txt", "b.txt" }, Directory.GetFiles(dst).Select(Path.GetFileName).OrderBy(n => n));
        Assert.Equal("beta", File.ReadAllText(Path.Combine(dst, "b.txt")));
    }
}
