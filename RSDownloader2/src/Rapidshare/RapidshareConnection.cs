using System;
using System.Collections.Generic;
using System.Diagnostics;
using Edapi.Credentials;
using Edapi.Downloading;
using Edapi.Security;
using RSDownloader2.Rapidshare.Enums;

namespace RSDownloader2.Rapidshare
{
    /// <summary>
    /// The account on Rapidshare: logs in, and queues the links and uploads on the download manager.
    /// </summary>
    public class RapidshareConnection
    {
        #region Fields
        public static string LinkPrefix = "http://rapidshare.com/files/";
        public static string LoginUrl = "http://api.rapidshare.com/cgi-bin/rsapi.cgi?sub=getaccountdetails&withcookie=1";
        public static string UploadUrl = "http://api.rapidshare.com/cgi-bin/upload.cgi";

        private RapidshareConnectionState _state = RapidshareConnectionState.OFFLINE;
        private readonly List<AbstractRequestModifier> _modifiers;
        private readonly RapidshareDownloadMatcher _matcher;
        #endregion Fields

        /// <summary>
        /// Made with the request modifiers that every download uses; logging in adds the cookie to them.
        /// </summary>
        public RapidshareConnection(List<AbstractRequestModifier> modifiers)
        {
            _modifiers = modifiers;
            _matcher = new RapidshareDownloadMatcher(modifiers);
        }

        #region Properties
        public RapidshareConnectionState State
        {
            get { return _state; }
            set { _state = value; }
        }
        public RapidshareDownloadMatcher Matcher
        {
            get { return _matcher; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Logs in with the configured account. On success every download sends the session cookie.
        /// </summary>
        public void Login()
        {
            string answer = _matcher.GetWebpage(LoginUrl + "&login=" + Uri.EscapeDataString(Program.CurrentConfiguration.UserID) +
                "&password=" + Uri.EscapeDataString(Program.CurrentConfiguration.Password));
            ApiResult result = new ApiResult(answer);
            if (answer.Contains(Program.CurrentConfiguration.LoginSuccesString) && result.ContainsKey("cookie"))
            {
                HeaderModifier cookie = new HeaderModifier();
                cookie.Headers.Add("Cookie", "enc=" + result["cookie"].Trim());
                _modifiers.Add(cookie);
                State = RapidshareConnectionState.CONNECTED;
            }
            else
            {
                State = RapidshareConnectionState.FAILED;
            }
            Trace.WriteLine("Login of " + Program.CurrentConfiguration.UserID + ": " + State);
        }

        public static void AddLink(RapidshareLink link)
        {
            AddLink(link, "");
        }

        /// <summary>
        /// Makes the transfer for the link and queues it, in the given colour.
        /// </summary>
        public static void AddLink(RapidshareLink link, string itemColorHtml)
        {
            AbstractDownload download = TransferFactory.Instance.MakeTransfer(link.Destination, link.Url);
            if (download == null)
            {
                Trace.WriteLine("No transfer for " + link.Url);
                return;
            }
            download.FilePassword = link.Password;
            download.ItemColorHtml = itemColorHtml;
            Program.DownloadManager.QueueDownload(download);
        }

        /// <summary>
        /// Queues an upload of the local file, in the given colour.
        /// </summary>
        public static void AddUpload(string file, string itemColorHtml)
        {
            RapidshareUpload upload = new RapidshareUpload(file);
            upload.ItemColorHtml = itemColorHtml;
            Program.DownloadManager.QueueDownload(upload);
        }
        #endregion Methods
    }
}
