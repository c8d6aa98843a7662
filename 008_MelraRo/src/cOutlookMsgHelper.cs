/*
 * Checks whether a Windows Forms drag-and-drop carries a "FileGroupDescriptor" entry, as Outlook
 * drags do. It also writes each dragged item's "FileContents" stream into a folder as a .msg file.
 * Both methods wrap the event data in OutlookDataObject and read named formats from it.
 */
using System;
using System.Collections.Generic;
using System.IO;



namespace MelraRo
{
    public static class cOutlookMsgHelper
    {

        public static bool IsDragDropFromOutlook(System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                OutlookDataObject ODO = new OutlookDataObject(e.Data);
                string[] groupDescriptor = (string[])ODO.GetData("FileGroupDescriptor");
                if (groupDescriptor == null || groupDescriptor.Length == 0)
                    return false;

                
            } catch (Exception)
            {
                // Any exception while reading the descriptor is treated as "not an Outlook drag"
                // rather than passed to the caller.
                return false;
            }

            
            return true;
        }


        public static List<string> SaveMSGsFromOutlookDragDrop(System.Windows.Forms.DragEventArgs e, string Folder)
        {
            List<string> Files = new List<string>();


            OutlookDataObject ODO = new OutlookDataObject(e.Data);

            MemoryStream[] mailStreams = (MemoryStream[])ODO.GetData("FileContents");


            for (int i = 0; i < mailStreams.Length; i++)
            {
                // Files are named by position (0.msg, 1.msg and so on), and WriteAllBytes
                // overwrites, so a second drop into the same folder replaces earlier files.
                string FilePath = Path.Combine(Folder, i.ToString() + ".msg");
                MemoryStream ms = mailStreams[i];

                File.WriteAllBytes(FilePath, ms.ToArray());
                Files.Add(FilePath);
            }

            return Files;
        }


    }
}
