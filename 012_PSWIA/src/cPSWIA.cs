/*
 * Wraps the WIA COM automation library so the user can pick an imaging device and copy its images
 * into temporary bitmap files. SelectDevice releases any previous device, gets one through the
 * manager's Create call, and caches that device's ID, name, type and temp folder. Acquire selects
 * a device first if none is held and asks the device for items through its UI. It transfers each
 * item to a fresh .bmp path and waits until a handler sets m_transferComplete. The paths collect
 * in Files until CleanupFiles deletes them, and Dispose also releases the held COM objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using WIALib;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace PSWIA
{
    /// <summary>
    /// Device type codes; the type sits in bits 16 to 19, which Mask isolates.
    /// </summary>
    [FlagsAttribute]
    public enum WiaDevType : int
    {
        Default = 0,
        Scanner = 0x00010000,
        DigiCam = 0x00020000,
        Video = 0x00030000,
        /// <summary>
        /// Example: 0x00020003 masked with 0x000F0000 gives 0x00020000, which is DigiCam, so
        /// GetDevTypeName returns Camera.
        /// </summary>
        Mask = 0x000F0000
    };

    public partial class cWIA : IDisposable
    {
        /// <summary>
        /// SelectDevice and Acquire call Init while this is false; Init must leave m_wiaManager
        /// set, because SelectDevice calls Create on it.
        /// </summary>
        bool m_Initialized = false;
        WiaClass m_wiaManager = null;
        CollectionClass m_wiaDevices = null;
        ItemClass m_wiaSelDevice = null;
        /// <summary>
        /// Cached properties of the selected device; SelectDevice resets them to empty and Default
        /// before each new selection.
        /// </summary>
        string m_selDeviceID = "";
        string m_selDeviceName = "";
        WiaDevType m_selDeviceType = WiaDevType.Default;
        string m_selDeviceImageFolder = "";
        /// <summary>
        /// Paths of the .bmp files written by Acquire; Files hands out this same list, and
        /// CleanupFiles empties it.
        /// </summary>
        List<string> m_Files = new List<string>();
        public bool IsDeviceSelected
        {
            get { return (m_wiaSelDevice != null); }
        }
        public string SelectedDeviceDesc
        {
            get 
            { 
                if (!IsDeviceSelected) 
                    return "<no device selected>";
                return m_selDeviceName + " [" + GetDevTypeName(m_selDeviceType) + "]";
            }
        }
        public List<string> Files
        {
            get { return m_Files; }
        }
        /// <summary>
        /// Acquire raises both with a null sender and null args, once around the whole transfer
        /// loop rather than once per item.
        /// </summary>
        public event EventHandler OnTransferStart = null;
        public event EventHandler OnTransferFinish = null;

        public void Dispose()
        {
            CleanupCOM();
            CleanupFiles();
        }
        /// <summary>
        /// Releases the device, then the collection, then the manager, and nulls each one, so a
        /// second call does nothing.
        /// </summary>
        private void CleanupCOM()
        {
            if (m_wiaSelDevice != null)
            {
                Marshal.ReleaseComObject(m_wiaSelDevice);
                m_wiaSelDevice = null;
            }
            if (m_wiaDevices != null)
            {
                Marshal.ReleaseComObject(m_wiaDevices);
                m_wiaDevices = null;
            }
            if (m_wiaManager != null)
            {
                Marshal.ReleaseComObject(m_wiaManager);
                m_wiaManager = null;
            }
        }
        /// <summary>
        /// Each recorded path has a sibling .tmp file left by GetTempFileName, and both are
        /// deleted. Delete failures are ignored, so one locked file does not stop the rest.
        /// </summary>
        public void CleanupFiles()
        {
            foreach (string nextFile in m_Files)
            {
                try { File.Delete(Path.ChangeExtension(nextFile, ".tmp")); }
                catch (Exception) { }
                if (File.Exists(nextFile))
                {
                    try { File.Delete(nextFile); }
                    catch (Exception) { }
                }
            }
            m_Files.Clear();
        }
        public Boolean SelectDevice()
        {
            if (!m_Initialized) Init();
            // Releases the previously held device before the new one replaces it.
            if (m_wiaSelDevice != null)
            {
                Marshal.ReleaseComObject(m_wiaSelDevice);
                m_wiaSelDevice = null;
            }
            m_selDeviceID = "";
            m_selDeviceName = "";
            m_selDeviceType = WiaDevType.Default;
            m_selDeviceImageFolder = "";

            int nTickStart = Environment.TickCount;
            object ovar = System.Reflection.Missing.Value;
            // Missing.Value fills Create's optional parameter; if no device results, an
            // ErrorException is thrown.
            m_wiaSelDevice = (ItemClass)m_wiaManager.Create(ref ovar);
            if (IsDeviceSelected != true)
                throw new PSExc.ErrorException("No Windows Image Aquisition (WIA) devices were detected");
            m_selDeviceID = (string)m_wiaSelDevice.GetPropById(WiaItemPropertyId.ItemID);
            m_selDeviceName = (string)m_wiaSelDevice.GetPropById(WiaItemPropertyId.ItemName);
            m_selDeviceType = (WiaDevType)m_wiaSelDevice.GetPropById(WiaItemPropertyId.DevType);
            m_selDeviceImageFolder = (string)m_wiaSelDevice.GetPropById(WiaItemPropertyId.TempDirectory);
            // Returns false when the whole selection took under 1000 ms and true otherwise. For
            // example, 400 ms gives false and 2500 ms gives true.
            if ((Environment.TickCount - nTickStart) < 1000)
                return false;
            return true;
        }
        /// <summary>
        /// Returns true only if at least one file was transferred in this run. It returns false
        /// when no device could be selected or the item UI gave no collection. It deletes earlier
        /// files first, so Files holds only this run's output.
        /// </summary>
        public Boolean Acquire(Boolean SingleImage, Boolean UseCommonUI)
        {
            if (!m_Initialized) Init();
            if (!IsDeviceSelected) SelectDevice();
            if (!IsDeviceSelected) return false;

            CollectionClass collectionWia = null;
            ItemClass wiaItem = null;
            try
            {
                CleanupFiles();
                // Offers the device's temp folder for cleanup only when the folder is known,
                // exists and holds files, and deletes it only if the user answers Yes.
                if ((m_selDeviceImageFolder != "") && (Directory.Exists(m_selDeviceImageFolder)))
                {
                    string[] files = Directory.GetFiles(m_selDeviceImageFolder, "*.*", SearchOption.TopDirectoryOnly);
                    if ((files.Length > 0) && (MessageBox.Show("Windows has saved temporary files for this device." + Environment.NewLine + "Do you want to delete them now?", "Clear Temporary Files?", MessageBoxButtons.YesNo) == DialogResult.Yes))
                    {
                        foreach (string file in files)
                        {
                            try { File.Delete(file); }
                            catch (Exception) { }
                        }

                    }
                }
                // The flags start empty and are ORed together, so passing both options sets
                // SingleImage and UseCommonUI.
                WiaFlag wiaFlags = 0;
                if (SingleImage) wiaFlags |= WiaFlag.SingleImage;
                if (UseCommonUI) wiaFlags |= WiaFlag.UseCommonUI;

                collectionWia = m_wiaSelDevice.GetItemsFromUI(wiaFlags, WiaIntent.ImageTypeColor) as CollectionClass;
                // A null result, or one that is not a CollectionClass, ends acquisition with false
                // before any event is raised.
                if (collectionWia == null) return false;

                if (OnTransferStart != null) OnTransferStart(null, null);

                foreach (object next in collectionWia)
                {
                    // Each enumerated element is a raw COM object and must be wrapped as ItemClass
                    // before Transfer can be called; the previous item's wrapper is released first.
                    if (wiaItem != null) Marshal.ReleaseComObject(wiaItem);
                    wiaItem = (ItemClass)Marshal.CreateWrapperOfType(next, typeof(ItemClass));

                    // GetTempFileName creates an empty .tmp file, which keeps the name unique; the
                    // renamed .bmp path is recorded in m_Files, and CleanupFiles deletes both.
                    String strFilePath = System.IO.Path.ChangeExtension(System.IO.Path.GetTempFileName(), ".bmp");

                    Cursor.Current = Cursors.WaitCursor;

                    m_transferComplete = false;
                    wiaItem.Transfer(strFilePath, true);
                    // Spins and pumps Windows messages until m_wiaManager_OnTransferComplete sets
                    // the flag; the path is recorded only after that.
                    while (m_transferComplete != true)
                    {
                        Application.DoEvents();
                    }
                    m_Files.Add(strFilePath);
                    Marshal.ReleaseComObject(next);
                }
                if (OnTransferFinish != null) OnTransferFinish(null, null);
                return (m_Files.Count > 0);
            }
            finally
            {
                // Only the last item wrapper is still held here; the loop released the earlier
                // ones.
                if (wiaItem != null) Marshal.ReleaseComObject(wiaItem);
                if (collectionWia != null) Marshal.ReleaseComObject(collectionWia);
            }
        }

        /// <summary>
        /// Acquire resets this before each Transfer and waits on it for each item.
        /// </summary>
        Boolean m_transferComplete = false;

        /// <summary>
        /// Ignores both arguments and only releases the waiting loop in Acquire.
        /// </summary>
        private void m_wiaManager_OnTransferComplete(Item Item, string Path)
        {
            m_transferComplete = true;
        }

        /// <summary>
        /// The type field is masked out of the value, so subtype bits do not hide it; any other
        /// type reads as "Device".
        /// </summary>
        private string GetDevTypeName(WiaDevType value)
        {
            switch (value & WiaDevType.Mask)
            {
                case WiaDevType.Scanner:
                    return "Scanner";
                case WiaDevType.DigiCam:
                    return "Camera";
                case WiaDevType.Video:
                    return "Video";
            }
            return "Device";
        }
    }
}
