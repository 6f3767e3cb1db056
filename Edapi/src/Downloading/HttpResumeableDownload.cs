using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Net;
using Edapi.Enums;

namespace Edapi.Downloading
{
    public class HttpResumeableDownload : AbstractDownload
    {
        #region Member variables
        protected IWebProxy _proxy = null;
        #endregion

        #region Properties

        public IWebProxy Proxy
        {
            get { return _proxy; }
            set { _proxy = value; }
        }

        #endregion

        #region Constructors and destructors

        public HttpResumeableDownload(string downloadUrl, string destination):base(downloadUrl, destination)
        {
            try
            {
                DestinationFile = new FileInfo(FullDestinationName);
                DownloadFilename = DestinationFile.Name;
            }
            catch(Exception){}
            _isResumeable = true;

        }
        #endregion

        protected void PerformChecks()
        {
            DestinationFile.Refresh();
            if (DestinationFile.Exists)
            {
                if (DestinationFile.Length < 10000)
                {
                    DestinationFile.Delete();
                    DestinationFile.Refresh();
                    CurrentSize = 0;
                    Trace.WriteLine("File [" + _uid + "] already existed and filesize was smaller than 10kb, file deleted");
                }
                else
                {
                    CurrentSize = DestinationFile.Length;
                    Trace.WriteLine("Current filesize is " + DestinationFile.Length + ", resuming...");
                }
            }
        }

        protected void UpdateSizesForResume()
        {
            if (CurrentSize > 0 && DestinationFile.Exists)
            {
                CurrentSize = DestinationFile.Length;
                DownloadSize = CurrentSize + DownloadSize;
            }
            else
            {
                if (DestinationFile.Exists && DownloadSize == DestinationFile.Length)
                {
                    CurrentState = DownloadState.Finished;
                }
            }
        }

        #region Base class overrides
        protected override void StartDownload()
        {
            if (HasRetried)
            {
                Trace.WriteLine("Waiting " + RetryDelay + "ms before retrying [" + UID + "]");
                Thread.Sleep(RetryDelay);
            }

            Trace.WriteLine("Starting download [" + _uid + "]");
            try
            {
                PerformChecks();
                WebRequest request = PrepareWebRequest();

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                // Get the size of the file through the header information
                DownloadSize = response.ContentLength;
                // A reply other than 206 is the whole file: either the part on disk is all of it,
                // or the server ignored the range and the file is written again from the start.
                if (response.StatusCode != HttpStatusCode.PartialContent)
                {
                    if (CurrentSize == DownloadSize)
                    {
                        response.Close();
                        DownloadPercentage = 100;
                        CurrentState = DownloadState.Finished;
                        return;
                    }
                    CurrentSize = 0;
                }
                // Get the stream of the response
                Stream responseStream = response.GetResponseStream();

                // Is this the first time, or have we already started this download?
                UpdateSizesForResume();
                if (CurrentState != DownloadState.Finished)
                {
                    // Start processing the stream
                    ProcessStream(responseStream, 32768, DestinationFile.FullName);
                }
                DownloadSpeed = 0;
                // Close the response
                response.Close();
            }
            catch (Exception exc){
                CurrentState = DownloadState.Failed;
                Trace.Write("Error while downloading [" + _uid + "].@" + exc);}
            finally{StopSpeedMeter();}
        }

        protected WebRequest PrepareWebRequest()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_downloadUrl);
            request.AllowAutoRedirect = true;
            request.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.7) Gecko/20040707 Firefox/0.9.2";
            request.Method = "GET";
            request.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
            request.KeepAlive = true;
            request.ContentType = "application/x-www-form-urlencoded";
            request.Timeout = 10000;
            request.Proxy = Proxy;
            ModifyRequest(request);
            if (CurrentSize > 0)
            {
                // Try resuming the download is CurrentSize > 0 ( = we have downloaded something already
                request.AddRange(CurrentSize);
                Trace.WriteLine("Added range of " + CurrentSize + " to " + _uid);
            }
            return request;
        }

        public void ProcessStream(Stream stream, int initialLength, string filename)
        {
            FileStream fs = null;
            try
            {
                // Initialize length of read block
                byte[] buffer = new byte[initialLength];
                int currentNum = 0;
                int len;
                fs = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Write);
                fs.Position = CurrentSize;
                // Start loop to read part of the file with values of the block
                while ((len = stream.Read(buffer, 0, buffer.Length)) > 0 && (_currentState != DownloadState.Paused  && _currentState!= DownloadState.Stopped))
                {
                    // Increased number of processed bytes
                    currentNum += len;
                    // Record information about changed download state
                    CurrentSize += len;
                    // Write data to file
                    fs.Write(buffer, 0, len);
                    // bug of .Net stream class : doesn't always read correctly. So, we have to identify
                    // incompletely read block and retry
                    if (currentNum == buffer.Length)
                    {
                        // Read byte from stream
                        int NextByte = stream.ReadByte();
                        if (NextByte != -1)
                        {
                            // Write it to file
                            fs.WriteByte(Convert.ToByte(NextByte));
                            // Increse number of processed bytes
                            currentNum++;
                            // Record information about changed download state
                            CurrentSize += 1;
                        }
                    }
                    UpdatePercentage();
                }
                if (CurrentState != DownloadState.Paused  && CurrentState!= DownloadState.Stopped)
                {
                    // A connection that closes early ends the reads as the end of the file does.
                    if (CurrentSize < DownloadSize) throw new IOException("Connection closed at " + CurrentSize + " of " + DownloadSize + " bytes");
                    fs.Close();
                    stream.Close();
                    CurrentState = DownloadState.Finished;
                }
            }
            catch (Exception exc){CurrentState = DownloadState.Failed;Trace.Write("IO Error while download file.@" + exc.ToString());}
            finally 
            { 
                if (fs != null) fs.Close(); 
                if (stream != null) stream.Close();
                if (DeleteFlag==true)
                {
                    File.Delete(this.FullDestinationName);
                }
                UpdatePercentage();
            }
        }
        #endregion
    }
}
