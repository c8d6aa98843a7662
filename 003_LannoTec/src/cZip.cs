/*
 * Wraps SharpZipLib for two jobs: building and extracting zip archives on disk through FastZip,
 * and storing files, byte arrays or text in a DataRow column as GZip-compressed bytes and reading
 * them back. The compress methods gzip a source into a MemoryStream, copy it into a byte array
 * assigned to the named column and return the compressed length. The decompress methods read that
 * array back through a GZipInputStream, either into a file or into a memory stream. Field names
 * passed in must exist as columns of the row, and no state is shared between calls, since each
 * method builds its own compressor or streams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Core;
using System.Data;
using ICSharpCode.SharpZipLib.GZip;
using System.IO;
using System.Windows.Forms;
using PSLib;

namespace LannoTec
{

    public static class cZip
        {
            /// <summary>
            /// Chooses how DecompressFieldToFile treats a destination file that already exists.
            /// </summary>
            public enum eFileConflict {Rename, Overwrite, Prompt, Fail}

            public static void Zip(string ZipFile, string FileToZip)
            {
                ICSharpCode.SharpZipLib.Zip.FastZip sharpZipLibCompressor = new ICSharpCode.SharpZipLib.Zip.FastZip();
                // Zips one file by using its folder as the source, no recursion, and its name as
                // the filter: FastZip matches each ';'-separated regex against the whole path, so the
                // name is escaped for both and anchored to the end and to the start or a separator.
                sharpZipLibCompressor.CreateZip(ZipFile, System.IO.Path.GetDirectoryName(FileToZip), false, @"(^|[\\/])" + System.Text.RegularExpressions.Regex.Escape(System.IO.Path.GetFileName(FileToZip)).Replace(";", @"\;") + "$");
            }

            /// <summary>
            /// Zips files under SrcDir into ZipFile, descending into subfolders only when Recurse
            /// is set; Filter may be a wildcard or a FastZip regex.
            /// </summary>
            public static void Zip(string ZipFile, string SrcDir, bool Recurse, string Filter)
            {

                // "*.*" means every file, which FastZip expresses as an empty filter.
                if (Filter == "*.*") Filter = "";
                // "*.txt" becomes the regex "\.txt$"; other wildcard forms are passed through
                // unchanged.
                if (Filter.StartsWith("*.")) Filter = @"\." + Filter.Substring(2) + "$";

                ICSharpCode.SharpZipLib.Zip.FastZip sharpZipLibCompressor = new ICSharpCode.SharpZipLib.Zip.FastZip();
                sharpZipLibCompressor.CreateZip(ZipFile, SrcDir, Recurse, Filter);
            }

            public static void Unzip(string ZipFile, string DestDir)
            {
                ICSharpCode.SharpZipLib.Zip.FastZip sharpZipLibCompressor = new ICSharpCode.SharpZipLib.Zip.FastZip();
                // An empty filter extracts every entry into DestDir.
                sharpZipLibCompressor.ExtractZip(ZipFile, DestDir, "");
            }
    
            /// <summary>
            /// Writes the gzip-decompressed content of a binary column to FileName after applying
            /// ConflictAction, and returns the path actually written, which can differ under
            /// Rename, or "" when the user declines to overwrite under Prompt. Bytes that are not
            /// gzip are written out as stored.
            /// </summary>
            public static string DecompressFieldToFile(DataRow Row, string FieldName, string FileName, eFileConflict ConflictAction)
            {
                //this file may be compressed or not.
        
                Byte[] data = (Byte[])Row[FieldName];
                // The raw bytes stay in dstream so they can be written verbatim if they turn out
                // not to be gzip.
                MemoryStream dstream =  new MemoryStream(data);
                dstream.Position = 0;
                GZipInputStream s = new GZipInputStream(dstream);
            
                switch (ConflictAction)
                {
                    case eFileConflict.Rename:
                        while (File.Exists(FileName)) FileName = PSLib.cMisc.GetUnusedFileName(FileName);
                        break;
                    case eFileConflict.Overwrite:
                        // do nothing
                        break;                
                    case eFileConflict.Fail:
                        if (File.Exists(FileName)) throw new IOException("Destination file already exists");
                        break;
                    case eFileConflict.Prompt:
                        if (File.Exists(FileName)) 
                        {
                            // Shows a modal dialog, so this branch needs an interactive user.
                            if (MessageBox.Show("'" +  FileName + " already exists." + Environment.NewLine + Environment.NewLine + "Do you want to overwrite it?" , "Overwrite File?", MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                return "";                        
                            }
                        }
                        break;
                } //switch
                
                bool UseData = false;
                // File.Create truncates an existing file, which is how Overwrite and a Yes answer
                // replace it.
                FileStream file = File.Create(FileName);
                try
                {
                    byte[] buffer = new  byte[4096];
                    StreamUtils.Copy(s, file, buffer);
                }
                catch (Exception e)
                {
                    // A header that is not gzip raises an exception whose message mentions magic
                    // bytes; that case is treated as uncompressed data, while any other error is
                    // rethrown after the finally block closes the file.
                    if (e.Message.Contains("magic byte"))
                    {
                        UseData = true;
                    }
                    else
                    {
                        throw;
                    }
                }
                finally
                {
                    file.Close();
                    file.Dispose();
                }
                if (UseData)
                {
                    // Removes the partial file left by the failed decompression, then WriteTo
                    // writes the whole original byte array regardless of the stream position.
                    if (File.Exists(FileName)) File.Delete(FileName);
                    file = File.Create(FileName);
                    dstream.WriteTo(file);
                    file.Close();
                }
        
                return FileName;
            }

            /// <summary>
            /// Returns the decompressed field as a new MemoryStream rewound to position 0; unlike
            /// DecompressFieldToFile it has no fallback, so data that is not gzip throws.
            /// </summary>
            public static MemoryStream DecompressFieldToMemStream(DataRow Row, string FieldName)
            {        
                Byte[] data = (Byte[])Row[FieldName];
                MemoryStream dstream =  new MemoryStream(data);
                dstream.Position = 0;
                GZipInputStream s = new GZipInputStream(dstream);
                MemoryStream strOut = new MemoryStream();
                byte[] buffer = new  byte[4096];
                StreamUtils.Copy(s, strOut, buffer);
                strOut.Position = 0;
                return strOut;

            }

            /// <summary>
            /// Behaves as the five-argument overload with empty size column names, so no size
            /// columns are written.
            /// </summary>
            public static long CompressFileToField(DataRow Row,  string FieldName, string FileName)
            {
                return CompressFileToField(Row, FieldName, FileName, "", "");
            }  

            /// <summary>
            /// FNSize and FNSizeC name optional columns for the original and compressed byte
            /// counts; passing "" skips either one.
            /// </summary>
            public static long CompressFileToField(DataRow Row,  string FieldName, string FileName, string FNSize, string FNSizeC)
            {
                using (FileStream fstream = File.OpenRead(FileName))
                { 
                    MemoryStream strOut = new MemoryStream();
                    GZipOutputStream s = new GZipOutputStream(strOut);
                    byte[] buffer = new  byte[4096];
                    StreamUtils.Copy(fstream, s, buffer);
                    // Finish writes the gzip trailer without closing strOut, which is still read
                    // below.
                    s.Finish();
                    // An empty source is refused, though the check only runs after compression.
                    if (fstream.Length == 0) throw(new Exception("The file length reads as zero bytes! The file may be in use by another process."));
                    if (strOut.Length == 0) throw(new Exception("Compression resulted in zero length file! The file may be in use by another process."));

                    strOut.Position = 0;

                    Byte[] buff = new byte[strOut.Length];
                    // Convert.ToInt32 throws on lengths above int.MaxValue, so the compressed
                    // result must stay under 2 GB.
                    strOut.Read(buff, 0, Convert.ToInt32(strOut.Length));
                    Row[FieldName] = buff;
                    if(FNSize != "") Row[FNSize] = fstream.Length;
                    if(FNSizeC != "") Row[FNSizeC] = strOut.Length;
                    return strOut.Length;    
                }   
            }  

            /// <summary>
            /// Works like CompressFileToField for an in-memory array but writes no size columns; an
            /// empty array throws.
            /// </summary>
            public static long CompressBytesToField(DataRow Row,  string FieldName, byte[] Data)
            { 

                using (MemoryStream fstream = new MemoryStream(Data))
                { 
                    MemoryStream strOut = new MemoryStream();
                    GZipOutputStream s = new GZipOutputStream(strOut);
                    byte[] buffer = new  byte[4096];
                    StreamUtils.Copy(fstream, s, buffer);
                    s.Finish();
                    if (fstream.Length == 0) throw(new Exception("The source text reads as zero bytes!"));
                    if (strOut.Length == 0) throw(new Exception("Compression resulted in zero length stream!"));

                    strOut.Position = 0;

                    Byte[] buff = new byte[strOut.Length];
                    strOut.Read(buff, 0, Convert.ToInt32(strOut.Length));
                    Row[FieldName] = buff;
                    return strOut.Length;    
                }        
            }    

            public static void CompressTextToField(DataRow Row, string FieldName, string TextToCompress)
            {
                // Text is stored as UTF-8, so a reader must decode the decompressed bytes as
                // UTF-8.
                CompressBytesToField(Row, FieldName, Encoding.UTF8.GetBytes(TextToCompress));
            }  

            
        }

}
