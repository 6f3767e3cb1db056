using System;
using System.Collections.Generic;
using System.Diagnostics;
using Edapi.Downloading;

namespace RSDownloader2.Rapidshare
{
    /// <summary>
    /// A link to a file on Rapidshare (or, for an upload, a local file), with where it goes.
    /// </summary>
    public class RapidshareLink
    {
        #region Fields
        private string _url = "";
        private string _destination = "";
        private string _password = "";
        private bool _upload = false;
        private bool? _isWorking = null;
        private long _size = 0;
        #endregion Fields

        /// <summary>
        /// Raised when Check has found whether the link works.
        /// </summary>
        public event EventHandler CheckFinished;

        #region Constructors
        public RapidshareLink()
        {
        }

        public RapidshareLink(string url)
        {
            _url = url;
        }

        public RapidshareLink(string url, string destination)
        {
            _url = url;
            _destination = destination;
        }
        #endregion Constructors

        #region Properties
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        /// <summary>
        /// The folder the file is downloaded to.
        /// </summary>
        public string Destination
        {
            get { return _destination; }
            set { _destination = value; }
        }
        /// <summary>
        /// The password of the file (of an archive, say).
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        public bool Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        /// <summary>
        /// Null until the link is checked; then whether its file can be downloaded.
        /// </summary>
        public bool? IsWorking
        {
            get { return _isWorking; }
            set { _isWorking = value; }
        }
        /// <summary>
        /// The size of the file in bytes, once the link is checked.
        /// </summary>
        public long Size
        {
            get { return _size; }
            set { _size = value; }
        }
        #endregion Properties

        /// <summary>
        /// Reads the link's page: the link works when it holds the DownloadAvailableString, and the
        /// page's "size=" line gives the file's size.
        /// </summary>
        public void Check()
        {
            string page = new HttpDownloadMatcher().GetWebpage(_url);
            ApiResult result = new ApiResult(page);
            _isWorking = page.Contains(Program.CurrentConfiguration.DownloadAvailableString);
            long size;
            if (_isWorking == true && result.ContainsKey("size") && long.TryParse(result["size"].Trim(), out size))
            {
                _size = size;
            }
            Trace.WriteLine("Checked " + _url + ": " + (_isWorking == true ? "working" : "broken"));
            if (CheckFinished != null)
            {
                CheckFinished(this, EventArgs.Empty);
            }
        }

        public override string ToString()
        {
            return _url;
        }
    }

    /// <summary>
    /// The list of links that the queue file holds.
    /// </summary>
    public class SerializableRapidshareLinkList : List<RapidshareLink>
    {
    }
}
