/*
 * Downloads one byte range of a SegmentedDownload. InitRequest sends the ranged request on the
 * caller's thread and keeps the response stream. StartDownloadThread then reads that stream on a
 * background thread and hands each chunk, with its absolute file offset, to the parent's
 * WriteToStream, which queues it for the parent's writer. The reader adds to the parent's
 * CurrentSize and stops when the parent is Paused or Stopped. Setting Finished raises
 * StateChanged, which the parent uses to tell when all segments are done; an error marks the
 * parent Failed instead.
 */
using System;
using System.Net;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Edapi.Enums;

namespace Edapi.Downloading.Segmenting
{
    public class SegmentDownload
    {
        private SegmentedDownload _parent;
        private Segment _segmentData;
        
        private FileInfo _targetFile;
        private string _url;
        private Thread _downloadThread = null;
        private Stream _inputStream = null;
        private DownloadState _currentState;

        private WebRequest _request = null;

        #region Properties

        public Segment SegmentData
        {
            get { return _segmentData; }
            set { _segmentData = value; }
        }
        public FileInfo TargetFile
        {
            get { return _targetFile; }
            set { _targetFile = value; }
        }
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        public SegmentedDownload Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        public Thread DownloadThread
        {
            get { return _downloadThread; }
            set { _downloadThread = value; }
        }
        public Stream InputStream
        {
            get { return _inputStream; }
            set { _inputStream = value; }
        }
        /// <summary>
        /// Unlike the parent's property, this raises StateChanged on every set, even when the value
        /// is unchanged.
        /// </summary>
        public DownloadState CurrentState
        {
            get { return _currentState; }
            set 
            {
                _currentState = value;
                OnStateChanged();
            }
        }

        public WebRequest Request
        {
            get { return _request; }
            set { _request = value; }
        }

        public delegate void DlgStateChanged(SegmentDownload sender, DownloadState newState);
        public event DlgStateChanged StateChanged;

        #endregion

        public SegmentDownload(SegmentedDownload parent, Segment segmentData, FileInfo targetFile, string url)
        {
            Parent = parent;
            SegmentData = segmentData;
            TargetFile = targetFile;
            Url = url;
        }
      
        /// <summary>
        /// Must run before StartDownloadThread, which reads InputStream. The request is sent
        /// synchronously, so a failing server throws to the caller.
        /// </summary>
        public void InitRequest()
        {
            Parent.CurrentState = DownloadState.Downloading;
            WebRequest request = Parent.PrepareWebRequest(SegmentData.Offset, SegmentData.Length);
            WebResponse response = request.GetResponse();
            Trace.WriteLine("Segment " + SegmentData.UID + " requested");
            InputStream = response.GetResponseStream();
        }

        public void StartDownloadThread()
        {   
            this.DownloadThread = new Thread(new ThreadStart(this.StartDownload));
            this.DownloadThread.IsBackground = true;
            this.DownloadThread.Priority = ThreadPriority.Normal;
            this.DownloadThread.Start();
        }

        private void StartDownload()
        {
            ProcessStream(InputStream, 32768, Parent.DestinationFile.FullName);
        }

        private void OnStateChanged()
        {
            if (StateChanged!=null)
            {
                StateChanged(this, CurrentState);
            }
        }

        public void ProcessStream(Stream stream, int initialLength, string filename)
        {
            try
            {   
                // Initialize length of read block
                byte[] buffer = new byte[initialLength];
                int currentNum = 0;
                int len;
                // pos is the absolute file offset of the next byte, starting at the segment's
                // Offset.
                long pos = SegmentData.Offset;
                // Start loop to read part of the file with values of the block
                while ((len = stream.Read(buffer, 0, buffer.Length)) > 0 && (Parent.CurrentState != DownloadState.Paused  && Parent.CurrentState!= DownloadState.Stopped))
                {
                    // Increased number of processed bytes
                    currentNum += len;
                    // Record information about changed download state
                    Parent.CurrentSize += len;

                    // A fresh copy is queued because buffer is reused by the next Read, while the
                    // queued bytes are written later by the parent's writer thread.
                    byte[] data = new byte[len];
                    Array.Copy(buffer, data, len);
                    Parent.WriteToStream(pos, data);
                    pos += len;
                    // bug of .Net stream class : doesn't always read correctly. So, we have to identify
                    // incompletely read block and retry
                    if (currentNum == buffer.Length)
                    {
                        // Read byte from stream
                        int NextByte = stream.ReadByte();
                        // currentNum counts every byte of the segment so far, so this extra
                        // one-byte read happens at most once, when the total reaches exactly
                        // buffer.Length (32768 here).
                        if (NextByte != -1)
                        {
                            Parent.WriteToStream(pos++, new byte[]{Convert.ToByte(NextByte)});
                            currentNum++;
                            Parent.CurrentSize += 1;
                        }
                    }
                }
                // Ranges are inclusive, so Offset 1000 with Length 999 must leave pos at 2000; the
                // file size caps the last segment, e.g. 1500 for a 1500-byte file. A pause or stop
                // skips this and leaves the segment's state as it was.
                if (Parent.CurrentState != DownloadState.Paused  && Parent.CurrentState!= DownloadState.Stopped)
                {
                    // A connection that closes early ends the reads as the end of the segment does.
                    if (pos < Math.Min(SegmentData.Offset + SegmentData.Length + 1, Parent.DownloadSize)) throw new IOException("Segment " + SegmentData.UID + " closed at " + pos);
                    // The log shows the state before Finished is set; that set raises
                    // StateChanged, where the parent checks for completion.
                    Trace.WriteLine("Segment done! => " + CurrentState);
                    CurrentState = DownloadState.Finished;
                }
            }
            catch (Exception exc) 
            { 
                // An error fails the whole parent download, while this segment's own state stays
                // unchanged.
                Parent.CurrentState = DownloadState.Failed;
                Trace.Write("IO Error while downloading segment file.@" + exc.ToString()); 
            }
            finally 
            { 
                // Runs on every path, including pause, stop and failure.
                if (stream != null) stream.Close(); 
            }                
        }        
    }
}
