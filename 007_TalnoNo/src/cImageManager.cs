/*
 * A single shared UserControl holds several fixed image lists and copies them into ImageLists that
 * other controls own. Each Init method sets the destination's colour depth, transparent colour and
 * image size first, then adds the source images in order, so a destination that starts empty lines
 * up with ImageIndex. The Color and Mono variants do not copy straight from the source. They ask
 * GetCachedImageList for a list at the wanted size and background, and that method builds the list
 * one image at a time through GetImage and keeps it in a dictionary for later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace TalnoNo
{
    public partial class cImageManager : UserControl
    {
        /// <summary>
        /// Starts null and is filled on the first read of Manager, so the image lists are only
        /// built when something first asks for them.
        /// </summary>
        private static cImageManager m_manager = null;
        public static cImageManager Manager { 
            get { 
                // The first read creates the instance, and every later read returns that same
                // object, so every caller shares one set of lists and one cache.
                if(m_manager == null) 
                    m_manager = new cImageManager();

                return m_manager; 
            } 
        }

        public cImageManager()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Each value is the position of an image in a source list, as used by the Init methods.
        /// MAX_VALUE is the count of named positions and the loop bound in GetCachedImageList, so
        /// it must stay one above the last real entry.
        /// </summary>
        public enum ImageIndex
        {
            Home = 0,
            Calendar = 1,
            Patient = 2,
            Contact = 3,
            Staff = 4,
            Finances = 5,
            Form = 6,
            Session = 7,
            Report = 8,
            Settings = 9,
            Key = 10,
            Actions = 11,
            Search = 12,
            Task = 13,
            Message = 14,
            New = 15,
            Item = 16,
            PO = 17,
            Help = 18,
            Clock = 19,
            Webpage = 20,
            Payment = 21,
            Backup = 22,
            Restore = 23,
            Invoice = 24,
            Back = 25,
            Forward = 26,
            Tick = 27,
            Cross = 28,
            Save = 29,
            Delete = 30,
            Undo = 31,
            Exit = 32,
            Refresh = 33,
            ListSelect = 34,
            Print = 35,
            Shortcut = 36,
            ImportExport = 37,
            Adobe = 38,
            Mail = 39,
            Case = 40,
            Document = 41,
            CheckUpdate = 42,
            Cut = 43,
            Copy = 44,
            Paste = 45,
            Pin = 46,
            Flag = 47,
            Chart = 48,
            Tools = 49,
            Mail_Inbox = 50,
            Mail_Outbox = 51,
            Recycle = 52,
            None = 53,
            Refund = 54,
            AddItem = 55,
            RemoveItem = 56,
            Open = 57,
            Windows = 58,
            FlagAdd = 59,
            Options = 60,
            GridOptions = 61,
            ExportFile = 62,
            Layout = 63,
            Credit = 64,
            InvAlloc = 65,
            Briefcase = 66,
            Scanner = 67,
            Info = 68,
            TaskAdd = 69,
            Grid = 70,
            Design = 71,
            Edit = 72,
            SMS = 73,
            InsertField = 74,
            PCC = 75,
            Programmer = 76,
            Wait = 77,
            Image = 78,
            VisNote = 79,
            Folder = 80,
            ClinicalSummary = 81,
            File = 82,
            PaperClip = 83,
            AppReminder = 84,
            Stock = 85,
            Merge = 86,
            ForumPost = 87,
            RSS = 88,
            Bulb = 89,
            Computer = 90,
            Database = 91,
            Call = 92,
            Police = 93,
            Receptionist = 94,
            Hacker = 95,
            Doctor = 96,
            Support = 97,
            Recurs = 98,
            Script = 99,
            Mailbox = 100,
            Mail_Drafts = 101,
            Mail_Junk = 102,
            Mail_Folder = 103,
            Mail_Sent = 104,
            Mail_Reply = 105,
            Mail_ReplyAll = 106,
            Mail_Forward = 107,
            Certificate = 108,
            OrgChart = 109,
            Company = 110,
            PadLock = 111,
            Charge = 112,
            ChargeToInv = 113,
            Alarm = 114,
            Ticket = 115,
            TicketClosed = 116,
            MailingList = 117,
            CardSave = 118,
            AssocFees = 119,
            Calculator = 120,
            InsertTemplate = 121,

            Signature = 122,
            InsertSig = 123,
            UpArrow = 124,
            DownArrow = 125,
            PDF = 126,
            CallLog = 127,
            Add = 128,
            Close = 129,

            FavouriteOn = 130,
            FavouriteOff = 131,

            InvoiceUnpaid = 132,
            InvoicePartPaid = 133,

            CleanUp = 134,
            RecursCross = 135,

            ZoomIn = 136,
            ZoomOut = 137,
            Reply = 138,
            Link = 139,
            Import = 140,
            Export = 141,
            ExportCsv = 142,
            ExportGraphic = 143,
            ExportHtm = 144,
            ExportMht = 145,
            ExportPdf = 146,
            ExportRtf = 147,
            ExportTxt = 148,
            ExportXls = 149,
            Rename = 150,
            Reminder = 151,

            FlagBlue = 152,
            FlagGreen = 153,
            FlagYellow = 154,
            FlagCyan = 155,
            FlagPink = 156,
            FlagBlack = 157,
            FlagSearch = 158,
            Plus = 159,
            Minus = 160,
            SendAndReceive = 161,
            Expand = 162,
            Collapse = 163,
            Notepad = 164,
            Twitter = 165,
            RSS_Green = 166,
            Outlook = 167,
            ActivePatient = 168,
            DB = 169,
            DBShared = 170,
            DBNetwork = 171,
            Clear = 172,
            Locked = 173,
            Unlocked = 174,
            Left = 175,
            Right = 176,
            Left2 = 177,
            Right2 = 178,
            ChargeGreen = 179,
            Text_Plain = 180,
            Text_HTML = 181,
            Google = 182,
            MsgRead = 183,
            Speaker = 184,

            MAX_VALUE = 185
        }

        /// <summary>
        /// Images are appended to what the destination already holds. If it already has images,
        /// every ImageIndex position is shifted by that count, so callers should pass an empty
        /// list.
        /// </summary>
        public void InitImages16(ImageList DestImgList)
        {
            DestImgList.ColorDepth = this.images16.ColorDepth;
            DestImgList.TransparentColor = this.images16.TransparentColor;
            // ImageSize is set before anything is added, because an ImageList stores each added
            // image at its own ImageSize and ColorDepth.
            DestImgList.ImageSize = this.images16.ImageSize;

            foreach (Image i in this.images16.Images)
                DestImgList.Images.Add(i);

        }
        
        public void InitImages24(ImageList DestImgList)
        {
            DestImgList.ColorDepth = this.images24.ColorDepth;
            DestImgList.TransparentColor = this.images24.TransparentColor;
            DestImgList.ImageSize = this.images24.ImageSize;

            foreach (Image i in this.images24.Images)
                DestImgList.Images.Add(i);

        }
        
        public void InitImages32(ImageList DestImgList)
        {
            DestImgList.ColorDepth = this.images32.ColorDepth;
            DestImgList.TransparentColor = this.images32.TransparentColor;
            DestImgList.ImageSize = this.images32.ImageSize;

            foreach (Image i in this.images32.Images)
                DestImgList.Images.Add(i);
        }

        /// <summary>
        /// Same copy pattern as the sized methods, taken from imagesCharts, so the chart list keeps
        /// its own depth, transparency and size.
        /// </summary>
        public void InitChartImages(ImageList DestImgList)
        {
            DestImgList.ColorDepth = this.imagesCharts.ColorDepth;
            DestImgList.TransparentColor = this.imagesCharts.TransparentColor;
            DestImgList.ImageSize = this.imagesCharts.ImageSize;

            foreach (Image i in this.imagesCharts.Images)
                DestImgList.Images.Add(i);
        }

        /// <summary>
        /// Copies imagesFaces16, and InitFaceImages32 copies imagesFaces32, the same way as the
        /// other Init methods. These lists are indexed on their own and not by ImageIndex.
        /// </summary>
        public void InitFaceImages16(ImageList DestImgList)
        {
            DestImgList.ColorDepth = this.imagesFaces16.ColorDepth;
            DestImgList.TransparentColor = this.imagesFaces16.TransparentColor;
            DestImgList.ImageSize = this.imagesFaces16.ImageSize;

            foreach (Image i in this.imagesFaces16.Images)
                DestImgList.Images.Add(i);
        }

        public void InitFaceImages32(ImageList DestImgList)
        {
            DestImgList.ColorDepth = this.imagesFaces32.ColorDepth;
            DestImgList.TransparentColor = this.imagesFaces32.TransparentColor;
            DestImgList.ImageSize = this.imagesFaces32.ImageSize;

            foreach (Image i in this.imagesFaces32.Images)
                DestImgList.Images.Add(i);
        }

        /// <summary>
        /// Maps a key such as "Color_24" or "Mono_32_FFFFFFFF" to a ready list. The lists stored
        /// here are handed to every later caller with the same key, so they are shared and should
        /// not be changed or disposed by callers.
        /// </summary>
        private Dictionary<String, ImageList> m_cachedImageLists = new Dictionary<string, ImageList>();
        
        /// <summary>
        /// Sz sets both sides of the square and must be a size that ImageList.ImageSize accepts (1
        /// to 256). The images come from a cache by size and background, so repeated calls at one
        /// size and BackColor reuse a single scaled set.
        /// </summary>
        public void InitImageList_Color(ImageList DestImgList, int Sz, Color? BackColor = null)
        {
            DestImgList.ColorDepth = this.images64C.ColorDepth;
            DestImgList.TransparentColor = this.images64C.TransparentColor;
            // The destination takes the requested square size rather than the source's, which
            // matches the images returned from the cache.
            DestImgList.ImageSize = new Size(Sz, Sz);

            var lst = GetCachedImageList("Color_" + Sz.ToString(), this.images64C, Sz, BackColor);

            foreach (Image i in lst.Images)
                DestImgList.Images.Add(i);
        }

        /// <summary>
        /// Mono counterpart of InitImageList_Color. Its key starts with "Mono_", so a colour list
        /// and a mono list at one size are cached apart.
        /// </summary>
        public void InitImageList_Mono(ImageList DestImgList, int Sz, Color? BackColor = null)
        {
            DestImgList.ColorDepth = this.images64M.ColorDepth;
            DestImgList.TransparentColor = this.images64M.TransparentColor;
            DestImgList.ImageSize = new Size(Sz, Sz);

            var lst = GetCachedImageList("Mono_" + Sz.ToString(), this.images64M, Sz, BackColor);

            foreach (Image i in lst.Images)
                DestImgList.Images.Add(i);
        }

        /// <summary>
        /// The key holds the set name, the size and any BackColor, so each background gets a list
        /// of its own. Entries are never removed.
        /// </summary>
        private ImageList GetCachedImageList(String CacheName, ImageList SourceImages, int Sz, Color? BackColor = null)
        {
            // For example, Sz 24 with Color.White gives "Color_24_FFFFFFFF", because ToArgb of
            // white is 0xFFFFFFFF in eight hex digits. With no BackColor the key stays "Color_24".
            if (BackColor.HasValue) CacheName += "_" + BackColor.Value.ToArgb().ToString("X8");
            if (this.m_cachedImageLists.ContainsKey(CacheName))
                return this.m_cachedImageLists[CacheName];

            // At size 64 with no background the source list itself is cached and returned, so no
            // scaled copies are made and later calls share the control's own list.
            if (Sz == 64 && !BackColor.HasValue)
            {
                this.m_cachedImageLists.Add(CacheName, SourceImages);
                return SourceImages;
            }

            // The new list gets the source's depth and transparent colour but the requested size,
            // so the images added below are kept at Sz.
            var imgList = new ImageList();
            imgList.ColorDepth = SourceImages.ColorDepth;
            imgList.TransparentColor = SourceImages.TransparentColor;
            imgList.ImageSize = new Size(Sz, Sz);

            // The bound is MAX_VALUE, 185. The Count check stops the loop sooner for shorter sets:
            // the 64 lists give 89 images (keys 000 to 088).
            for(int ix = 0; ix < (int)ImageIndex.MAX_VALUE; ix++) {
                if (ix >= SourceImages.Images.Count)
                    break;

                // Each image is scaled, and drawn over BackColor if one is given, before it is
                // added. Scaling happens once per key, because the result is cached below.
                imgList.Images.Add(GetImage(SourceImages, ix, Sz, BackColor));
            }

            // Adding the list under the key makes a later call with the same set, size and
            // background take the early return above.
            this.m_cachedImageLists.Add(CacheName, imgList);
            return imgList;
        }

        /// <summary>
        /// Returns one image at Sz by Sz. When the size already matches the source width and no
        /// background is given, it returns the indexer's image without redrawing. Otherwise it
        /// draws onto a new bitmap that belongs to the caller.
        /// </summary>
        public Image GetImage(ImageList SourceImages, int Index, int Sz, Color? BackColor = null)
        {
            if (Sz == SourceImages.ImageSize.Width && !BackColor.HasValue)
                return SourceImages.Images[Index];

            // A new 32bpp premultiplied-ARGB bitmap starts fully transparent, so with no BackColor
            // the source's transparent areas stay transparent after scaling.
            var img = new Bitmap(Sz, Sz, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            using (Graphics g = Graphics.FromImage(img))
            {
                // Filling with BackColor first means partly transparent edge pixels blend into
                // that colour, which is why the cache keeps a separate list for each background.
                if (BackColor.HasValue)
                    g.Clear(BackColor.Value);

                // Bicubic resampling keeps edges smooth when the source is scaled, for example
                // from 64 down to 16 pixels.
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                // Index must be below SourceImages.Images.Count, or the collection indexer throws.
                // The indexer hands back a copy, which is disposed once drawn.
                using (Image src = SourceImages.Images[Index])
                    g.DrawImage(src, 0, 0, Sz, Sz);
            }

            // The bitmap is returned undisposed. When GetCachedImageList adds it to a list, it
            // stays in use for as long as that list does.
            return img;
        }


    }
}
