using System.IO;

namespace PSLib
{
    public static class cMisc
    {
        /// <summary>
        /// Returns a name beside FileName that is not yet used: "report.pdf" gives "report (1).pdf",
        /// then "report (2).pdf", and so on.
        /// </summary>
        public static string GetUnusedFileName(string FileName)
        {
            string dir = Path.GetDirectoryName(FileName);
            string name = Path.GetFileNameWithoutExtension(FileName);
            string ext = Path.GetExtension(FileName);
            string candidate = FileName;
            for (int i = 1; File.Exists(candidate); i++)
                candidate = Path.Combine(dir, name + " (" + i + ")" + ext);
            return candidate;
        }
    }
}
