// Stands in for WIALib, the COM interop library of Windows Image Acquisition (a scanner or camera
// driver), which no registry serves and which needs a device. No device is rebuilt: this plain
// stand-in offers one scanner (or none when WiaClass.ScannerAttached is false), hands back its
// scanned pages and writes each one as a small blank bitmap. It shows no window for UseCommonUI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace WIALib
{
    public enum WiaItemPropertyId { ItemID, ItemName, DevType, TempDirectory }

    [Flags]
    public enum WiaFlag { SingleImage = 1, UseCommonUI = 2 }

    public enum WiaIntent { ImageTypeColor = 1 }

    public interface Item { }

    public delegate void TransferCompleteHandler(Item Item, string Path);

    public class WiaClass
    {
        /// <summary>Whether the stand-in scanner is attached; a test sets false for "no devices".</summary>
        public static bool ScannerAttached = true;
        /// <summary>Pages in the scanner's feeder; SingleImage takes only the first.</summary>
        public static int Pages = 1;

        const int ScannerDevType = 0x00010000;

        public event TransferCompleteHandler OnTransferComplete;

        public CollectionClass Devices { get; }

        public WiaClass()
        {
            var devices = new List<object>();
            if (ScannerAttached)
            {
                string folder = Path.Combine(Path.GetTempPath(), "WIALib stand-in scanner");
                Directory.CreateDirectory(folder);
                devices.Add(new ItemClass(this, new Dictionary<WiaItemPropertyId, object>
                {
                    { WiaItemPropertyId.ItemID, "WIALIB-STANDIN\\0000" },
                    { WiaItemPropertyId.ItemName, "Stand-in Scanner" },
                    { WiaItemPropertyId.DevType, ScannerDevType },
                    { WiaItemPropertyId.TempDirectory, folder },
                }));
            }
            Devices = new CollectionClass(devices);
        }

        /// <summary>Hands back the device to use (the only one there is), or null when none is attached.</summary>
        public object Create(ref object Device)
        {
            foreach (object device in Devices) return device;
            return null;
        }

        internal void TransferDone(Item item, string path)
        {
            if (OnTransferComplete != null) OnTransferComplete(item, path);
        }
    }

    public class CollectionClass : IEnumerable
    {
        readonly List<object> items;

        internal CollectionClass(List<object> items) { this.items = items; }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class ItemClass : Item
    {
        readonly WiaClass manager;
        readonly Dictionary<WiaItemPropertyId, object> props;

        internal ItemClass(WiaClass manager, Dictionary<WiaItemPropertyId, object> props)
        {
            this.manager = manager;
            this.props = props;
        }

        public object GetPropById(WiaItemPropertyId Id)
        {
            object value;
            return props.TryGetValue(Id, out value) ? value : null;
        }

        /// <summary>The pages scanned: the first only with SingleImage, else all in the feeder.</summary>
        public CollectionClass GetItemsFromUI(WiaFlag Flags, WiaIntent Intent)
        {
            int count = (Flags & WiaFlag.SingleImage) != 0 ? Math.Min(1, WiaClass.Pages) : WiaClass.Pages;
            var pages = new List<object>();
            for (int i = 0; i < count; i++)
                pages.Add(new ItemClass(manager, new Dictionary<WiaItemPropertyId, object>
                {
                    { WiaItemPropertyId.ItemName, "Page " + (i + 1) },
                }));
            return new CollectionClass(pages);
        }

        /// <summary>Writes the page as a small blank bitmap at Path, then reports the transfer complete.</summary>
        public void Transfer(string Path, bool Flag)
        {
            using (var bitmap = new Bitmap(8, 8))
            {
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(Color.White);
                bitmap.Save(Path, ImageFormat.Bmp);
            }
            manager.TransferDone(this, Path);
        }
    }
}
