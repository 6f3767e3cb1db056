/*
 * Uploads a local file to RapidshareConnection.UploadUrl as one multipart/form-data POST carrying
 * the configured user ID and password. It reuses the AbstractDownload machinery, so the upload
 * shows progress and state like a transfer. The constructor points the inherited URL, file name
 * and folder fields at the local file. StartDownload then streams the file in 32 KB chunks,
 * updating CurrentSize and the percentage, and reads the answer through ApiResult, expecting a
 * link key. Any failure resets CurrentSize and marks the transfer Failed instead of letting the
 * exception escape.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Edapi.Downloading;
using Edapi.Enums;

namespace RSDownloader2.Rapidshare
{
    /// <summary>
    /// Sends a local file to Rapidshare with the account, and traces the link it gets back.
    /// </summary>
    public class RapidshareUpload : AbstractDownload
    {
        public RapidshareUpload(string file)
        {
            // _downloadUrl holds the local path here, not a web address; StartDownload opens it
            // again with FileInfo.
            _downloadUrl = file;
            _downloadFilename = Path.GetFileName(file);
            _destinationFolder = Path.GetDirectoryName(file);
            Destination = file;
            Upload = true;
        }

        #region Base class overrides
        /// <summary>
        /// Posts the file as multipart/form-data with the fields login and password.
        /// </summary>
        protected override void StartDownload()
        {
            try
            {
                FileInfo file = new FileInfo(_downloadUrl);
                // Ticks in hex give a boundary string that differs from call to call, e.g. ticks
                // of 255 give ----RSDownloaderff.
                string boundary = "----RSDownloader" + DateTime.Now.Ticks.ToString("x");
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(RapidshareConnection.UploadUrl);
                ModifyRequest(request);
                request.Method = "POST";
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                // With write buffering off, ContentLength must be set before GetRequestStream and
                // must equal the bytes actually written, or the request fails.
                request.AllowWriteStreamBuffering = false;
                // head holds the two text fields and then the opening of the file part; its
                // headers end with a blank line, so the raw file bytes follow directly.
                byte[] head = Encoding.UTF8.GetBytes(Field(boundary, "login", Program.CurrentConfiguration.UserID) +
                    Field(boundary, "password", Program.CurrentConfiguration.Password) + "--" + boundary +
                    "\r\nContent-Disposition: form-data; name=\"filecontent\"; filename=\"" + file.Name +
                    "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                DownloadSize = file.Length;
                // The length is the sum of the three parts, e.g. a 300-byte head, a 1000-byte file
                // and a 40-byte tail give 1340.
                request.ContentLength = head.Length + file.Length + tail.Length;
                using (Stream output = request.GetRequestStream())
                using (FileStream input = file.OpenRead())
                {
                    output.Write(head, 0, head.Length);
                    byte[] buffer = new byte[32768];
                    int len;
                    while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, len);
                        // Only file bytes are counted, matching DownloadSize from file.Length, so
                        // the percentage reaches 100 at the end of the file rather than the end of
                        // the request.
                        CurrentSize += len;
                        UpdatePercentage();
                    }
                    output.Write(tail, 0, tail.Length);
                }
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // The answer is read only after the whole body is sent; an answer without a
                    // link key is turned into an exception, so the catch below marks the upload
                    // Failed.
                    ApiResult result = new ApiResult(reader.ReadToEnd());
                    if (!result.ContainsKey("link"))
                    {
                        throw new WebException("No link in the answer to the upload.");
                    }
                    Trace.WriteLine("Uploaded " + file.Name + " to " + result["link"].Trim());
                }
                CurrentState = DownloadState.Finished;
            }
            catch (Exception e)
            {
                // CurrentSize goes back to 0 so a failed upload shows no partial progress.
                CurrentSize = 0;
                CurrentState = DownloadState.Failed;
                Trace.WriteLine("Error uploading [" + _uid + "].@" + e);
            }
        }
        #endregion

        /// <summary>
        /// Builds one text part: boundary line, Content-Disposition header, blank line, the value
        /// as is, then CRLF.
        /// </summary>
        private static string Field(string boundary, string name, string value)
        {
            return "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"\r\n\r\n" + value + "\r\n";
        }
    }
}
