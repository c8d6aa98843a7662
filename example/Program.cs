/*
 * Runs one round trip through cZip in a fresh temporary folder: a text file goes into a byte-array
 * field of a single-row table with its two size columns filled, comes back out, and the two texts
 * are compared.
 */
using System;
using System.Data;
using System.IO;
using LannoTec;

// Stores a file gzip-compressed in a DataRow field with its size columns, restores it beside
// the original and prints what came back.
class Program
{
    static void Main()
    {
        string dir = Path.Combine(Path.GetTempPath(), "backend-example");
        // Starting from an empty folder keeps files from earlier runs out of the way.
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        string source = Path.Combine(dir, "letter.txt");
        // The 45-character sentence plus 200 dots makes 245 characters; Substring(0, 44) below
        // prints the sentence without its trailing space.
        File.WriteAllText(source, "Dear patient, your appointment is confirmed. " + new string('.', 200));

        var table = new DataTable("documents");
        table.Columns.Add("doc", typeof(byte[]));
        table.Columns.Add("size", typeof(long));
        table.Columns.Add("size_c", typeof(long));
        DataRow row = table.NewRow();
        table.Rows.Add(row);

        cZip.CompressFileToField(row, "doc", source, "size", "size_c");
        Console.WriteLine("stored " + source + ": " + row["size"] + " bytes, " + row["size_c"] + " compressed");

        // The original still exists at source, so Rename is passed, and the path the call returns
        // is the one read back.
        string restored = cZip.DecompressFieldToFile(row, "doc", source, cZip.eFileConflict.Rename);
        Console.WriteLine("restored to " + restored + ": " + File.ReadAllText(restored).Substring(0, 44));
        Console.WriteLine(File.ReadAllText(restored) == File.ReadAllText(source) ? "round trip ok" : "round trip FAILED");
    }
}
