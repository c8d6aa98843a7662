/*
 * Tests the static cZip helpers. They zip a folder through a wildcard filter, or a single file,
 * and unzip it. They pack files, text or bytes into a DataRow byte[] column, with optional size
 * columns, and restore that column to a file or a memory stream. They also decide how a restore
 * treats a file that already exists. Each test works in its own temporary folder, created in the
 * constructor and deleted with its contents in Dispose.
 */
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

    /// <summary>
    /// The row is attached to a table with a byte[] data column and two long size columns, which
    /// stay DBNull until a helper fills them.
    /// </summary>
    static DataRow NewRow()
    {
        var t = new DataTable();
        t.Columns.Add("data", typeof(byte[]));
        t.Columns.Add("size", typeof(long));
        t.Columns.Add("sizec", typeof(long));
        var r = t.NewRow();
        t.Rows.Add(r);
        return r;
    }

    string Write(string name, string text)
    {
        var path = Path.Combine(dir, name);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void ZipFolderWithWildcardFilterAndUnzip()
    {
        var src = Path.Combine(dir, "src");
        Directory.CreateDirectory(src);
        File.WriteAllText(Path.Combine(src, "a.txt"), "alpha");
        File.WriteAllText(Path.Combine(src, "b.txt"), "beta");
        File.WriteAllText(Path.Combine(src, "c.log"), "gamma");
        File.WriteAllText(Path.Combine(src, "dtxt"), "delta");
        var zip = Path.Combine(dir, "out.zip");
        // Only a.txt and b.txt may match: c.log has another extension and "dtxt" checks that the
        // dot in the filter is literal.
        cZip.Zip(zip, src, false, "*.txt");
        var dst = Path.Combine(dir, "dst");
        cZip.Unzip(zip, dst);
        Assert.Equal(new[] { "a.txt", "b.txt" }, Directory.GetFiles(dst).Select(Path.GetFileName).OrderBy(n => n));
        Assert.Equal("beta", File.ReadAllText(Path.Combine(dst, "b.txt")));
    }

    [Fact]
    public void ZipOneFileAndUnzip()
    {
        // Decoy names share prefixes, suffixes or near-matches with the targets, and the targets
        // contain parentheses, spaces and a semicolon; each archive must hold exactly its one
        // file.
        foreach (var name in new[] { "keep.txt", "other.txt", "old_keep.txt", "keep.txt.bak", "keepXtxt", "letter (1).txt", "letter 1.txt", "notes;1.txt" })
            Write(name, name);
        foreach (var name in new[] { "keep.txt", "letter (1).txt", "notes;1.txt" })
        {
            var zip = Path.Combine(dir, name + ".zip");
            cZip.Zip(zip, Path.Combine(dir, name));
            var dst = Path.Combine(dir, "dst" + name);
            cZip.Unzip(zip, dst);
            Assert.Equal(new[] { name }, Directory.GetFiles(dst).Select(Path.GetFileName));
        }
    }

    [Fact]
    public void CompressFileToFieldWithSizesAndRestore()
    {
        var text = string.Concat(Enumerable.Repeat("clinic notes ", 500));
        var src = Write("notes.txt", text);
        var row = NewRow();
        long packed = cZip.CompressFileToField(row, "data", src, "size", "sizec");
        // size is the uncompressed length: 13 ASCII characters times 500 gives 6500 bytes, and
        // sizec equals the compressed length the call returns.
        Assert.Equal((long)text.Length, row["size"]);
        Assert.Equal(packed, row["sizec"]);
        Assert.True(packed < text.Length);

        var dst = Path.Combine(dir, "restored.txt");
        // With Overwrite the path returned is the one requested.
        Assert.Equal(dst, cZip.DecompressFieldToFile(row, "data", dst, cZip.eFileConflict.Overwrite));
        Assert.Equal(text, File.ReadAllText(dst));
    }

    [Fact]
    public void CompressTextToFieldAndRestoreToStream()
    {
        var row = NewRow();
        cZip.CompressTextToField(row, "data", "Grüße");
        // No size column names were given, so size stays null.
        Assert.True(row.IsNull("size"));
        using (var ms = cZip.DecompressFieldToMemStream(row, "data"))
            Assert.Equal("Grüße", Encoding.UTF8.GetString(ms.ToArray()));
    }

    [Fact]
    public void UncompressedFieldRestoresAsRawBytesToFileButNotToStream()
    {
        var row = NewRow();
        var raw = Encoding.ASCII.GetBytes("plain stored bytes, not gzip");
        row["data"] = raw;
        var dst = Path.Combine(dir, "raw.bin");
        // The data is not gzip; restoring to a file writes the bytes as they are, while restoring
        // to a stream throws.
        cZip.DecompressFieldToFile(row, "data", dst, cZip.eFileConflict.Fail);
        Assert.Equal(raw, File.ReadAllBytes(dst));
        Assert.ThrowsAny<Exception>(() => cZip.DecompressFieldToMemStream(row, "data"));
    }

    [Fact]
    public void ExistingFileFailsOrIsRenamedBeside()
    {
        var row = NewRow();
        cZip.CompressTextToField(row, "data", "new content");
        var dst = Write("report.pdf", "old");
        Assert.Throws<IOException>(() => cZip.DecompressFieldToFile(row, "data", dst, cZip.eFileConflict.Fail));

        // report.pdf and report (1).pdf both exist, so Rename picks report (2).pdf and leaves the
        // original untouched.
        Write("report (1).pdf", "older");
        var written = cZip.DecompressFieldToFile(row, "data", dst, cZip.eFileConflict.Rename);
        Assert.Equal(Path.Combine(dir, "report (2).pdf"), written);
        Assert.Equal("new content", File.ReadAllText(written));
        Assert.Equal("old", File.ReadAllText(dst));
    }

    [Fact]
    public void EmptySourceIsRejected()
    {
        var row = NewRow();
        // An empty file and an empty byte array are both refused; only the file case's message is
        // checked.
        var ex = Assert.Throws<Exception>(() => cZip.CompressFileToField(row, "data", Write("empty.txt", "")));
        Assert.Contains("zero bytes", ex.Message);
        Assert.Throws<Exception>(() => cZip.CompressBytesToField(row, "data", new byte[0]));
    }
}
