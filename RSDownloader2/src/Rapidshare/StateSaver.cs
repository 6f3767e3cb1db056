/*
 * Saves the unfinished download queue to an XML file and restores it. SaveLinks serializes
 * selected downloads from Program.DownloadManager as a SerializableRapidshareLinkList. GetLinks
 * deserializes that list and re-adds each entry through RapidshareConnection. The parameterless
 * overloads use the file name given to the constructor. Exceptions inside their try blocks are
 * traced rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;

namespace RSDownloader2.Rapidshare
{
    public class StateSaver
    {
        private string _fileName;

        public StateSaver(string fileName)
        {
            _fileName = fileName;
        }

        public void GetLinks(string fileName)
        {
            if (File.Exists(fileName))
            {
                FileStream stream = null;
                try
                {
                    stream = new FileStream(fileName, FileMode.Open,FileAccess.Read);
                    XmlSerializer serializer = new XmlSerializer(typeof(SerializableRapidshareLinkList));
                    SerializableRapidshareLinkList list = (SerializableRapidshareLinkList)serializer.Deserialize(stream);
                    foreach (RapidshareLink l in list)
                    {
                        // Downloads are re-added as the saved link object, keeping its Destination
                        // and Password. Uploads are re-added by Url only, with an empty second
                        // argument.
                        if (!l.Upload)
                            RapidshareConnection.AddLink(l);
                        else
                            RapidshareConnection.AddUpload(l.Url, "");
                    }

                }
                catch (Exception e)
                {
                    Trace.WriteLine("Couldn't reload queue, probably first time use/empty queue.@" + e.ToString());
                }
                finally
                {
                    if (stream != null) stream.Close();
                }
            }
        }

        public void GetLinks()
        {
            GetLinks(_fileName);
        }

        public void SaveLinks()
        {
            SaveLinks(_fileName);
        }

        public void SaveLinks(string fileName)
        {
            // With an empty manager the file is removed, so the next GetLinks finds nothing to
            // restore.
            if (Program.DownloadManager.Links.Count == 0)
            {
                if (File.Exists(fileName)) 
                    File.Delete(fileName);
                return;
            }
            FileStream stream = null;
            try
            {
                SerializableRapidshareLinkList list = new SerializableRapidshareLinkList();
                foreach (Edapi.Downloading.AbstractDownload d in Program.DownloadManager.Links)
                {
                    // Only Queued, Failed and Abzocked downloads are saved, so a restart re-queues
                    // them; downloads in any other state are left out of the file.
                    if (d.CurrentState == Edapi.Enums.DownloadState.Queued || d.CurrentState == Edapi.Enums.DownloadState.Failed ||
                        d.CurrentState == Edapi.Enums.DownloadState.Abzocked)
                    {
                        RapidshareLink l = new RapidshareLink(d.DownloadUrl);
                        l.Destination = d.DestinationFolder;
                        l.Password = d.FilePassword;
                        l.Upload = d.Upload;
                        list.Add(l);
                    }
                }
                // If no download qualifies, the old file is deleted instead of an empty list being
                // written; File.Delete on a missing file does not throw.
                if (list.Count > 0)
                {
                    // FileMode.Create truncates an existing file, so the new queue replaces the
                    // old one rather than being appended to it.
                    stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                    XmlSerializer serializer = new XmlSerializer(typeof(SerializableRapidshareLinkList));
                    serializer.Serialize(stream, list);
                    Trace.WriteLine("Queue saved.");
                }
                else
                    File.Delete(fileName);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Couldn't save the download queue. @"+ e.ToString());
            }
            finally
            {
                if (stream != null) stream.Close();
            }
        }
    }
}
