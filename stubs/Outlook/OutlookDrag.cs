// Stands in for the drag source Outlook provides when messages are dragged out of it (008 MelraRo's
// cOutlookMsgHelper reads it). It holds file names and contents and answers, as Outlook does,
// "FileGroupDescriptor" (ANSI) and, when offered, "FileGroupDescriptorW" (wide) as a stream through
// the WinForms IDataObject, and "FileContents" by index (FORMATETC lindex) as an IStream through the
// COM IDataObject.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace Stubs
{
    public class OutlookDrag : System.Windows.Forms.IDataObject, ComTypes.IDataObject
    {
        const int NameOffset = 72, MaxPath = 260, FD_FILESIZE = 0x40;
        const int DV_E_FORMATETC = unchecked((int)0x80040064), DV_E_LINDEX = unchecked((int)0x80040068), DV_E_TYMED = unchecked((int)0x80040069);

        readonly string[] names;
        readonly byte[][] contents;
        readonly bool offerWide;

        public OutlookDrag(string[] names, byte[][] contents, bool offerWide = true)
        {
            this.names = names;
            this.contents = contents;
            this.offerWide = offerWide;
        }

        MemoryStream Descriptor(bool wide)
        {
            int nameBytes = wide ? MaxPath * 2 : MaxPath;
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write(names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                byte[] fd = new byte[NameOffset + nameBytes];
                BitConverter.GetBytes(FD_FILESIZE).CopyTo(fd, 0);
                BitConverter.GetBytes(contents[i].Length).CopyTo(fd, 68);
                byte[] name = (wide ? Encoding.Unicode : Encoding.Default).GetBytes(names[i]);
                Array.Copy(name, 0, fd, NameOffset, Math.Min(name.Length, nameBytes - (wide ? 2 : 1)));
                w.Write(fd);
            }
            ms.Position = 0;
            return ms;
        }

        // WinForms IDataObject: the descriptors as streams.
        public object GetData(string format)
        {
            if (format == "FileGroupDescriptor") return Descriptor(false);
            if (format == "FileGroupDescriptorW" && offerWide) return Descriptor(true);
            return null;
        }
        public object GetData(string format, bool autoConvert) => GetData(format);
        public object GetData(Type format) => GetData(format.FullName);
        public bool GetDataPresent(string format) => Array.IndexOf(GetFormats(), format) >= 0;
        public bool GetDataPresent(string format, bool autoConvert) => GetDataPresent(format);
        public bool GetDataPresent(Type format) => GetDataPresent(format.FullName);
        public string[] GetFormats() => offerWide
            ? new[] { "FileGroupDescriptor", "FileGroupDescriptorW", "FileContents" }
            : new[] { "FileGroupDescriptor", "FileContents" };
        public string[] GetFormats(bool autoConvert) => GetFormats();
        public void SetData(object data) => throw new NotSupportedException();
        public void SetData(string format, object data) => throw new NotSupportedException();
        public void SetData(string format, bool autoConvert, object data) => throw new NotSupportedException();
        public void SetData(Type format, object data) => throw new NotSupportedException();

        // COM IDataObject: FileContents by index, as an IStream the caller releases.
        public void GetData(ref ComTypes.FORMATETC format, out ComTypes.STGMEDIUM medium)
        {
            int hr = QueryGetData(ref format);
            if (hr != 0) throw new COMException("FileContents not available", hr);
            medium = new ComTypes.STGMEDIUM
            {
                tymed = ComTypes.TYMED.TYMED_ISTREAM,
                unionmember = Marshal.GetComInterfaceForObject(new ContentStream(contents[format.lindex]), typeof(ComTypes.IStream)),
            };
        }

        public int QueryGetData(ref ComTypes.FORMATETC format)
        {
            // Only FileContents passes this check, so the two descriptors that GetFormats lists
            // give DV_E_FORMATETC on this COM interface. A real drag source answers every format
            // it offers on both sides.
            if (format.cfFormat != (short)DataFormats.GetFormat("FileContents").Id) return DV_E_FORMATETC;
            if ((format.tymed & ComTypes.TYMED.TYMED_ISTREAM) == 0) return DV_E_TYMED;
            if (format.lindex < 0 || format.lindex >= contents.Length) return DV_E_LINDEX;
            return 0;
        }

        public void GetDataHere(ref ComTypes.FORMATETC format, ref ComTypes.STGMEDIUM medium) => throw new NotSupportedException();
        public int GetCanonicalFormatEtc(ref ComTypes.FORMATETC formatIn, out ComTypes.FORMATETC formatOut) => throw new NotSupportedException();
        public void SetData(ref ComTypes.FORMATETC formatIn, ref ComTypes.STGMEDIUM medium, bool release) => throw new NotSupportedException();
        /// <summary>
        /// This throws here, whereas a real drag source's data object returns an enumerator of the
        /// formats it offers.
        /// </summary>
        public ComTypes.IEnumFORMATETC EnumFormatEtc(ComTypes.DATADIR direction) => throw new NotSupportedException();
        public int DAdvise(ref ComTypes.FORMATETC pFormatetc, ComTypes.ADVF advf, ComTypes.IAdviseSink adviseSink, out int connection) => throw new NotSupportedException();
        public void DUnadvise(int connection) => throw new NotSupportedException();
        public int EnumDAdvise(out ComTypes.IEnumSTATDATA enumAdvise) => throw new NotSupportedException();

        /// <summary>A read-only IStream over one file's bytes.</summary>
        class ContentStream : ComTypes.IStream
        {
            readonly MemoryStream data;

            public ContentStream(byte[] bytes) { data = new MemoryStream(bytes, false); }

            public void Read(byte[] pv, int cb, IntPtr pcbRead)
            {
                int read = data.Read(pv, 0, cb);
                if (pcbRead != IntPtr.Zero) Marshal.WriteInt32(pcbRead, read);
            }

            public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
            {
                long pos = data.Seek(dlibMove, (SeekOrigin)dwOrigin);
                if (plibNewPosition != IntPtr.Zero) Marshal.WriteInt64(plibNewPosition, pos);
            }

            public void Stat(out ComTypes.STATSTG pstatstg, int grfStatFlag)
            {
                pstatstg = new ComTypes.STATSTG { type = 2 /* STGTY_STREAM */, cbSize = data.Length };
            }

            public void Write(byte[] pv, int cb, IntPtr pcbWritten) => throw new NotSupportedException();
            public void SetSize(long libNewSize) => throw new NotSupportedException();
            public void CopyTo(ComTypes.IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) => throw new NotSupportedException();
            public void Commit(int grfCommitFlags) => throw new NotSupportedException();
            public void Revert() => throw new NotSupportedException();
            public void LockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException();
            public void UnlockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException();
            public void Clone(out ComTypes.IStream ppstm) => throw new NotSupportedException();
        }
    }
}
