/*
 * Fetches one HTTP resource over several parallel ranged requests written into a single
 * preallocated file. StartDownload asks for the size, recreates the file at that length, splits it
 * into SegmentCount segments and starts a SegmentDownload for each, whose chunks come back through
 * WriteToStream into a WriteBuffer. Each segment state change runs a locked check; once every
 * segment is Finished, the writer is told it is done and joined, and the download becomes
 * Finished. Failure and Cancel end the writer by setting AllDone.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Edapi.Enums;

namespace Edapi.Downloading.Segmenting
{
    public class SegmentedDownload : AbstractDownload
    {
        private WriteBuffer _fsBuffer;

        private List<Segment> _segments = new List<Segment>();
        private Stream _destinationStream;
        private List<SegmentDownload> _segmentDownloads = new List<SegmentDownload>();

        /// <summary>
        /// Static, so one value applies to every segmented download started after it is set.
        /// </summary>
        public static int SegmentCount = 3;

        public WriteBuffer FsBuffer
        {
            get { return _fsBuffer; }
            set { _fsBuffer = value; }
        }
        public Stream DestinationStream
        {
            get { return _destinationStream; }
            set { _destinationStream = value; }
        }
        public List<Segment> Segments
        {
            get { return _segments; }
            set { _segments = value; }
        }
        public List<SegmentDownload> SegmentDownloads
        {
            get { return _segmentDownloads; }
            set { _segmentDownloads = value; }
        }

        public SegmentedDownload(string downloadUrl, string destination):base(downloadUrl, destination)
        {
            try
            {
                DestinationFile = new FileInfo(FullDestinationName);
                DownloadFilename = DestinationFile.Name;
            }
            catch(Exception){}
            // With IsResumeable false, the base Pause leaves the state unchanged; a restart runs
            // StartDownload again, which deletes the file and fetches it whole.
            _isResumeable = false;//Disable resuming for this.
        }

        protected void MakeSegments(long size, int segmentCount)
        {
            Segments = Segment.Segmentize(size, segmentCount);
        }

        protected override void StartDownload()
        {
            try
            {
                // Clears lists from an earlier run so a retry on the same object starts fresh and
                // AllAreDone sees no old entries.
                ResetAll();
                // Without a length header ContentLength is -1; SetLength then throws and the catch
                // marks the download Failed.
                long size = GetFileSize();
                if (DestinationFile.Exists)
                {
                    DestinationFile.Delete();
                    DestinationFile.Refresh();
                }
                DestinationStream = new FileStream(DestinationFile.FullName, FileMode.Create, FileAccess.Write);
                DownloadSize = size;
                DestinationStream.SetLength(size);
                MakeSegments(size, SegmentCount);


                FsBuffer = new WriteBuffer(DestinationStream);
                FsBuffer.StartWriting();

                foreach (Segment segment in Segments)
                {
                    SegmentDownload newSegmentDownload = new SegmentDownload(this, segment, DestinationFile, _downloadUrl);
                    newSegmentDownload.StateChanged += new SegmentDownload.DlgStateChanged(newSegmentDownload_StateChanged);
                    // Under the lock that AllAreDone runs in, so a segment that finishes meanwhile
                    // doesn't go through the list while it changes.
                    lock (this)
                    {
                        SegmentDownloads.Add(newSegmentDownload);
                    }
                    // Requests are sent one after another on this thread, so an early segment may
                    // finish before later ones are added.
                    newSegmentDownload.InitRequest();
                    newSegmentDownload.StartDownloadThread();
                }
            }
            catch (Exception exc)
            {
                // The writer ends first, so a retry that the Failed state starts gets a writer of its own.
                if (FsBuffer != null) FsBuffer.AllDone = true;
                CurrentState = DownloadState.Failed;
                Trace.Write("Error while downloading [" + _uid + "].@" + exc);
            }
        }

        /// <summary>
        /// Cancels the download and ends the writer, which closes the file.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();
            if (FsBuffer != null) FsBuffer.AllDone = true;
        }

        /// <summary>
        /// Runs on a segment's thread. The lock and the Finished test let completion happen once,
        /// and the writer thread has ended before Finished is reported.
        /// </summary>
        void newSegmentDownload_StateChanged(SegmentDownload sender, DownloadState newState)
        {
            lock (this)
            {
                if (AllAreDone() && CurrentState != DownloadState.Finished)
                {
                    FsBuffer.AllDone = true;
                    FsBuffer.WriteThread.Join();
                    Trace.WriteLine("Segmented transfer done!");
                    CurrentState = DownloadState.Finished;
                }
            }
        }

        private bool AllAreDone()
        {
            // With 3 segments, the first may finish while it is the only one listed; without this
            // count that would count as done.
            if (SegmentDownloads.Count < Segments.Count) return false;
            foreach (SegmentDownload sd in SegmentDownloads)
            {
                if (sd.CurrentState != DownloadState.Finished) return false;
            }
            return true;
        }

        /// <summary>
        /// Queues a segment's data for the writer and recomputes the percentage from CurrentSize.
        /// </summary>
        public void WriteToStream(long position, byte[] data)
        {
            // Called from every segment thread. The percentage counts bytes received, since
            // segments add to CurrentSize before calling this.
            FsBuffer.Enqueue(position, data);
            UpdatePercentage();
        }

        protected void ResetAll()
        {
            lock (this)
            {
                Segments.Clear();
                SegmentDownloads.Clear();
            }
        }

        protected long GetFileSize()
        {
            // Length 0 sends no Range header, so this asks for the whole resource.
            WebRequest request = PrepareWebRequest(0, 0);
            using (WebResponse response = request.GetResponse())
            {
                return response.ContentLength;
            }
        }

        public WebRequest PrepareWebRequest(long addRange, long length)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_downloadUrl);
            request.AllowAutoRedirect = true;
            request.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.7) Gecko/20040707 Firefox/0.9.2";
            request.Method = "GET";
            request.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
            request.KeepAlive = true;
            request.ContentType = "application/x-www-form-urlencoded";
            request.Timeout = 10000;
            ModifyRequest(request);
            // AddRange's end is inclusive: addRange 1000 with length 999 asks for bytes 1000 to
            // 1999. No proxy is set here apart from what modifiers set.
            if (length != 0)
            {
                request.AddRange(addRange, addRange + length);
                Trace.WriteLine("Requesting " + addRange + " to " + (addRange + length));
            }
            return request;
        }
    }
}
