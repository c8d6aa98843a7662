/*
 * Reads the files dragged in from Outlook out of a wrapped drag-and-drop data object. Asking for
 * "FileGroupDescriptor" parses the descriptor block into names, preferring the wide form. Asking
 * for "FileContents" first gets those names to learn the count, then fetches each file by its
 * index through the COM IDataObject. A file arrives either as an IStream, copied into a
 * MemoryStream in 4096-byte reads, or as an IStorage, copied into a compound file in memory
 * through ole32. The COM references received are released in finally blocks once their bytes are
 * copied.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace MelraRo
{
    /// <summary>
    /// Reads the files a drag from Outlook carries. "FileGroupDescriptor" gives the dropped files'
    /// names as a string[]; "FileContents" gives one MemoryStream a file. Any other format passes
    /// through to the wrapped drag data.
    /// </summary>
    public class OutlookDataObject
    {
        // FILEDESCRIPTOR: dwFlags, clsid, sizel, pointl, dwFileAttributes, three FILETIMEs and the
        // two size halves come before cFileName[MAX_PATH].
        private const int FileNameOffset = 72;
        /// <summary>
        /// Characters in cFileName, so a wide record takes 72 + 520 = 592 bytes and an ANSI record
        /// 72 + 260 = 332.
        /// </summary>
        private const int MaxPath = 260;

        private readonly System.Windows.Forms.IDataObject m_data;

        public OutlookDataObject(System.Windows.Forms.IDataObject data)
        {
            m_data = data;
        }

        public object GetData(string format)
        {
            switch (format)
            {
                case "FileGroupDescriptor":
                    // The wide form keeps every character of a name; the ANSI form is the fallback.
                    Stream wide = m_data.GetData("FileGroupDescriptorW") as Stream;
                    if (wide != null)
                        return ReadFileNames(wide, true);
                    Stream ansi = m_data.GetData("FileGroupDescriptor") as Stream;
                    return ansi == null ? null : ReadFileNames(ansi, false);

                case "FileContents":
                    // Calls this method again to get the names, which give the file count; with no
                    // descriptor in either form there are no contents either.
                    string[] names = (string[])GetData("FileGroupDescriptor");
                    if (names == null)
                        return null;
                    // Stream i holds the file named by descriptor record i, since each is asked
                    // for with that record's index.
                    MemoryStream[] streams = new MemoryStream[names.Length];
                    for (int i = 0; i < names.Length; i++)
                        streams[i] = GetFileContents(i);
                    return streams;

                default:
                    return m_data.GetData(format);
            }
        }

        private static string[] ReadFileNames(Stream descriptor, bool wide)
        {
            BinaryReader reader = new BinaryReader(descriptor);
            // The block starts with a 32-bit count, then its records back to back; two wide files
            // take 4 + 2 × 592 = 1188 bytes.
            string[] names = new string[reader.ReadInt32()];
            for (int i = 0; i < names.Length; i++)
            {
                // Skipping the fixed fields and then reading the whole name field leaves the
                // reader at the start of the next record.
                reader.ReadBytes(FileNameOffset);
                byte[] name = reader.ReadBytes(wide ? MaxPath * 2 : MaxPath);
                // The name field is padded after its terminating NUL; only the text before the
                // first NUL is kept.
                names[i] = (wide ? Encoding.Unicode : Encoding.Default).GetString(name).Split('\0')[0];
            }
            return names;
        }

        /// <summary>
        /// Asks the drag for file number index through the COM IDataObject (FORMATETC lindex).
        /// </summary>
        private MemoryStream GetFileContents(int index)
        {
            // Throws InvalidCastException if the wrapped object does not also implement the COM
            // IDataObject.
            ComTypes.IDataObject comData = (ComTypes.IDataObject)m_data;
            // lindex selects the file. Either medium is accepted, and the switch below handles
            // whichever one the source chose.
            ComTypes.FORMATETC format = new ComTypes.FORMATETC
            {
                cfFormat = (short)DataFormats.GetFormat("FileContents").Id,
                dwAspect = ComTypes.DVASPECT.DVASPECT_CONTENT,
                lindex = index,
                ptd = IntPtr.Zero,
                tymed = ComTypes.TYMED.TYMED_ISTREAM | ComTypes.TYMED.TYMED_ISTORAGE
            };
            ComTypes.STGMEDIUM medium;
            // A failing HRESULT from the source surfaces as an exception here, before any medium
            // is read.
            comData.GetData(ref format, out medium);

            switch (medium.tymed)
            {
                case ComTypes.TYMED.TYMED_ISTREAM:
                    try
                    {
                        return ReadStream((ComTypes.IStream)Marshal.GetObjectForIUnknown(medium.unionmember));
                    }
                    finally
                    {
                        // Drops the medium's reference to the stream after the copy, even when
                        // reading throws.
                        Marshal.Release(medium.unionmember);
                    }

                case ComTypes.TYMED.TYMED_ISTORAGE:
                    return ReadStorage(ref medium);

                default:
                    throw new NotSupportedException("FileContents came as " + medium.tymed);
            }
        }

        private static MemoryStream ReadStream(ComTypes.IStream stream)
        {
            MemoryStream output = new MemoryStream();
            byte[] buffer = new byte[4096];
            // IStream.Read writes the count of bytes read into this unmanaged int. A 10000-byte
            // stream reads 4096, 4096 and 1808 bytes, then 0, which ends the loop.
            IntPtr pRead = Marshal.AllocHGlobal(sizeof(int));
            try
            {
                int read;
                do
                {
                    stream.Read(buffer, buffer.Length, pRead);
                    read = Marshal.ReadInt32(pRead);
                    output.Write(buffer, 0, read);
                } while (read > 0);
            }
            finally
            {
                Marshal.FreeHGlobal(pRead);
            }
            // Rewound so the caller reads the file from its first byte.
            output.Position = 0;
            return output;
        }

        /// <summary>
        /// Outlook hands a message as an IStorage (a compound file). It is copied into a compound
        /// file in memory, whose bytes are the .msg file. This needs Windows' ole32 and cannot run
        /// under Mono: there the P/Invokes below find no ole32 and throw.
        /// </summary>
        private static MemoryStream ReadStorage(ref ComTypes.STGMEDIUM medium)
        {
            IStorage storage = (IStorage)Marshal.GetObjectForIUnknown(medium.unionmember);
            ILockBytes lockBytes = null;
            IStorage memStorage = null;
            try
            {
                // With a zero handle ole32 allocates the memory itself, and true frees it when the
                // lock bytes are released.
                lockBytes = CreateILockBytesOnHGlobal(IntPtr.Zero, true);
                memStorage = StgCreateDocfileOnILockBytes(lockBytes, STGM_CREATE | STGM_READWRITE | STGM_SHARE_EXCLUSIVE, 0);
                // With no exclusions, every stream and substorage of the message is copied.
                storage.CopyTo(0, IntPtr.Zero, IntPtr.Zero, memStorage);
                // Committed so the copied data is written into the lock bytes before they are
                // sized and read.
                memStorage.Commit(0);

                ComTypes.STATSTG stat;
                // STATFLAG_NONAME skips allocating the name; only cbSize, the total byte count, is
                // used.
                lockBytes.Stat(out stat, STATFLAG_NONAME);
                byte[] bytes = new byte[stat.cbSize];
                int read;
                lockBytes.ReadAt(0, bytes, bytes.Length, out read);
                // Uses the count actually read, which may be fewer bytes than the buffer holds.
                return new MemoryStream(bytes, 0, read);
            }
            finally
            {
                if (memStorage != null) Marshal.ReleaseComObject(memStorage);
                if (lockBytes != null) Marshal.ReleaseComObject(lockBytes);
                Marshal.ReleaseComObject(storage);
                // Frees the medium itself, which the stream case does not do.
                ReleaseStgMedium(ref medium);
            }
        }

        private const int STGM_READWRITE = 0x2, STGM_SHARE_EXCLUSIVE = 0x10, STGM_CREATE = 0x1000, STATFLAG_NONAME = 1;

        /// <summary>
        /// PreserveSig = false turns a failing HRESULT into an exception and the final out
        /// parameter into the return value.
        /// </summary>
        [DllImport("ole32.dll", PreserveSig = false)]
        private static extern ILockBytes CreateILockBytesOnHGlobal(IntPtr hGlobal, bool fDeleteOnRelease);

        [DllImport("ole32.dll", PreserveSig = false)]
        private static extern IStorage StgCreateDocfileOnILockBytes(ILockBytes plkbyt, int grfMode, int reserved);

        [DllImport("ole32.dll")]
        private static extern void ReleaseStgMedium(ref ComTypes.STGMEDIUM pmedium);

        // Only the slots up to the ones called are declared; the placeholders keep their place
        // in the vtable.
        [ComImport, Guid("0000000B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IStorage
        {
            void CreateStream();
            void OpenStream();
            void CreateStorage();
            void OpenStorage();
            void CopyTo(int ciidExclude, IntPtr rgiidExclude, IntPtr snbExclude, IStorage pstgDest);
            void MoveElementTo();
            void Commit(int grfCommitFlags);
        }

        [ComImport, Guid("0000000A-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface ILockBytes
        {
            /// <summary>
            /// SizeParamIndex = 2 marshals cb bytes of pv back to the caller.
            /// </summary>
            void ReadAt(long ulOffset, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] byte[] pv, int cb, out int pcbRead);
            void WriteAt();
            void Flush();
            void SetSize();
            void LockRegion();
            void UnlockRegion();
            void Stat(out ComTypes.STATSTG pstatstg, int grfStatFlag);
        }
    }
}
