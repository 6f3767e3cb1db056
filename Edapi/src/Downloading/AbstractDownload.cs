using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Threading;
using Edapi.Downloading.EventArgs;
using Edapi.Enums;
using Edapi.Credentials;

namespace Edapi.Downloading
{
    /// <summary>
    /// Abstract baseclass for downloading files
    /// </summary>
    public abstract class AbstractDownload : IComparable<AbstractDownload>, IDisposable
    {
        //Set globally
        protected static int _maxUid = 0;         //reset on every startup

        //set in instances
        protected int _currentPercentage = 0;
        private long _currentSize = 0;
        protected double _currentSpeed = 0;
        protected DownloadState _currentState = DownloadState.Initializing;
        protected long _downloadSize = 0;
        private string _destination = "";
        protected string _destinationFolder = "";
        protected string _downloadFilename = "";
        protected string _downloadUrl = "";
        protected string _filePassword = "";
        protected bool _isResumeable = false;
        private string _itemColorHtml = "";
        protected int _uid = -1;
        private int _groupID = 1;
        protected bool _upload = false;
        private int _tries = 0;
        private bool _hasRetried = false;

        private static int _maxTries = 3;
        public static int MaxTries
        {
            get { return _maxTries; }
            set { _maxTries = value; }
        }
        public static int RetryDelay = 5000;

        public bool DeleteFlag = false;
        
        public static List<AbstractRequestModifier> _requestModifiers = new List<AbstractRequestModifier>();
        public List<AbstractRequestModifier> RequestModifiers
        {
            get { return _requestModifiers; }
            set { _requestModifiers = value; }
        }

        public string DownloadFilename
        {
            get { return _downloadFilename; }
            set { _downloadFilename = value; }
        }
        public long CurrentSize
        {
            get { return _currentSize; }
            set { _currentSize = value; }
        }
        public string ItemColorHtml
        {
            get { return _itemColorHtml; }
            set { _itemColorHtml = value; }
        }
        public int Tries
        {
            get { return _tries; }
            set { _tries = value; }
        }

        public bool Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        public int GroupID
        {
            get { return _groupID; }
            set
            {
                _groupID = value;
            }
        }

        public string Destination
        {
            get { return _destination; }
            set
            {
                _destination = value;
            }
        }

        public FileInfo DestinationFile
        {
            get { return _destinationFile; }
            set
            {
                _destinationFile = value;
            }
        }

        /// <summary>
        /// Threads for processing
        /// </summary>
        protected Thread _downloadThread = null;
        protected Stopwatch _speedWatch = null;
        protected Thread _speedWatchingThread = null;
        private FileInfo _destinationFile;

        public bool HasRetried
        {
            get { return _hasRetried; }
            set { _hasRetried = value; }
        }
                
        #region Events

        /// <summary>
        /// Event handler for state changed
        /// </summary>
		public delegate void DownloadStateChangedHandler(object sender, DownloadStatusChangedEventArgs args);
		public event DownloadStateChangedHandler DownloadStateChanged;

        /// <summary>
        /// Event handler for Percentage changed
        /// </summary>
		public delegate void DownloadPercentageChangedHandler(object sender, DownloadStatusChangedEventArgs args);
		public event DownloadPercentageChangedHandler DownloadPercentageChanged;

        /// <summary>
        /// Event handler for download speed changed
        /// </summary>
		public delegate void DownloadSpeedChangedHandler(object sender, DownloadStatusChangedEventArgs args);
		public event DownloadSpeedChangedHandler DownloadSpeedChanged;

        /// <summary>
        /// Event handler for when the download size has been determined
        /// </summary>
		public delegate void DownloadSizeKnownHandler(object sender, DownloadStatusChangedEventArgs args);
		public event DownloadSizeKnownHandler DownloadSizeKnown;

        #endregion

        #region Constructors and destructors

        public AbstractDownload()
        {
            _uid = ++_maxUid;
            GroupID = _uid;
        }
        public AbstractDownload(string downloadUrl, string destinationFolder)
        {
            _uid = ++_maxUid;
            GroupID = _uid;
            _downloadUrl = downloadUrl;
            try
            {
                _downloadFilename = _downloadUrl.Split('/')[_downloadUrl.Split('/').Length-1].Trim(); //Get it from the URL
                if (_downloadFilename == "" || !FilterForFileName(_downloadFilename).Equals(_downloadFilename))
                {
                    _downloadFilename = Path.GetRandomFileName();
                }
            }
            catch(Exception x)
            {
                Trace.WriteLine("Error parsing filename from " + downloadUrl + ".@" + x);
                _downloadFilename = Path.GetRandomFileName();
            }
            _destinationFolder = destinationFolder;
            _destination = Path.Combine(destinationFolder, _downloadFilename);

        }

        #endregion

        /// <summary>
        /// Abstract method, which starts the actual download
        /// Redefined by derived child classes.
        /// </summary>
        protected abstract void StartDownload();

        /// <summary>
        /// Puts the download into the Downloading state, runs StartDownload on its own thread
        /// and starts the speed meter.
        /// </summary>
        public void Start()
        {
            // A paused download's thread may still be reading; it ends at its next read.
            if (_downloadThread != null && _downloadThread != Thread.CurrentThread)
            {
                _downloadThread.Join();
            }
            CurrentState = DownloadState.Downloading;
            _downloadThread = new Thread(new ThreadStart(StartDownload));
            _downloadThread.IsBackground = true;
            _downloadThread.Start();
            StartSpeedMeter();
        }

        /// <summary>
        /// Cancels the download
        /// </summary>
        public virtual void Cancel()
        {
            CurrentState = DownloadState.Stopped;
        }
        /// <summary>
        /// Pauses this download, if the download is resumeable
        /// </summary>
        public virtual void Pause()
        {
            if (IsResumeable && CurrentState != DownloadState.Stopped && CurrentState != DownloadState.Queued)
            {
                CurrentState = DownloadState.Paused;
            }
        }

        #region Properties

        /// <summary>
        /// The account data for the filer
        /// </summary>
        public string FilePassword
        {
            get { return _filePassword; }
            set { _filePassword = value; }
        }

        /// <summary>
        /// Unique id from session
        /// </summary>
        public int UID
        {
           get{return _uid;}
           set{_uid=value;}
        }
        
        public DownloadState CurrentState
        {
			get { return _currentState; }
            set
            {
                if (_currentState!=value)
                {
                    _currentState = value;
                    if (CurrentState==DownloadState.Finished)
                    {
					    DownloadPercentage=100;
                    }
                    if (DownloadStateChanged!=null) 
                    {
                        DownloadStateChanged (this, new DownloadStatusChangedEventArgs (this));
                    }
                }
            }
        }

        public string DestinationFolder
        {
           get{return _destinationFolder;}
           set{_destinationFolder = value;}
        }
        public int DownloadPercentage
        {
            get { return _currentPercentage; }
            set
            {
                if (_currentPercentage!=value)
                {
                    _currentPercentage = value;
                    if (DownloadPercentageChanged!=null) 
                    {
                        DownloadPercentageChanged (this, new DownloadStatusChangedEventArgs (this));
                    }
                }
            }
        }
        public double DownloadSpeed
        {
            get { return _currentSpeed; }
            set
            {
                if (_currentSpeed!=value)
                {
                    _currentSpeed = value;
                    if (DownloadSpeedChanged!=null) 
                    {
                        DownloadSpeedChanged (this, new DownloadStatusChangedEventArgs (this));
                    }
                }        
            }
        }
        /// <summary>
        /// Full path where the file is downloaded to
        /// </summary>
        public string FullDestinationName
        {
            get
            {
                return Path.Combine(_destinationFolder, _downloadFilename);
            }
        }

        /// <summary>
        /// The url to be downloaded
        /// </summary>
        public string DownloadUrl
        {
           get{return _downloadUrl;}
           set{_downloadUrl=value;}
        }
        /// <summary>
        /// Boolean indicating if the file is resumeable
        /// </summary>
        public bool IsResumeable
        {
           get{return _isResumeable;}
           set{_isResumeable=value;}
        }
        /// <summary>
        /// Calculates the remaining time left of the download
        /// </summary>
        public TimeSpan RemainingTime
        {
            get
            {
                if (_downloadSize == 0) return new TimeSpan(0, 0, 0);
                // remaining time = remaining size / download speed
                double seconds = (_downloadSize - _currentSize) / (_currentSpeed * 1024);
                
                int hours = (int)seconds / 3600;
                int minutes = (int)(seconds % 3600) / 60;
                int secs = (int)(seconds % 3600) % 60;
                if (hours < 0)
                    return new TimeSpan(0, 0, 0);
                return new TimeSpan(hours, minutes, secs);
            }
        }
        /// <summary>
        /// Download file size
        /// </summary>
        public long DownloadSize
        {
           get{return _downloadSize;}
            set
            {
                _downloadSize=value;
                if (DownloadSizeKnown!=null)
                {
                    DownloadSizeKnown (this, new DownloadStatusChangedEventArgs (this));
                }
            }
        }

        #endregion

        /// <summary>
        /// Modifies a web request by iterating through registered modifiers. Overriden modifiers should call baseclass' method
        /// first.
        /// </summary>
        /// <param name="request">Web request to be modified</param>
        protected virtual void ModifyRequest(WebRequest request)
        {
            foreach (AbstractRequestModifier modifier in _requestModifiers)
            {
                if (modifier != null) modifier.ModifyRequest(request);
            }
        }

        /// <summary>
        /// Recalculate and update the percentage that has been downloaded
        /// </summary>
        protected virtual void UpdatePercentage()
        {
            // Calculate download percentage
            if (_downloadSize != 0)
            {
                double percent = _currentSize * 100 / _downloadSize;
                DownloadPercentage = (int)percent;
            }
            else
            {
                DownloadPercentage = 0;
            }
        }

        /// <summary>
        /// This event method will fire every time the download's state changed
        /// </summary>
        /// <param name="sender">The sender, the download</param>
        /// <param name="args">The event arguments holding more information</param>
        protected virtual void OnDownloadStateChanged(object sender, DownloadStatusChangedEventArgs args)
        {
        }

        /// <summary>
        /// This event method will fire every time the download's speed changed
        /// </summary>
        /// <param name="sender">The sender, the download</param>
        /// <param name="args">The event arguments holding more information</param>
        protected virtual void OnDownloadSpeedChanged(object sender, DownloadStatusChangedEventArgs args)
        {
        }


        /// <summary>
        /// Starts the speed meter and calculates every 4 seconds the current download speed
        /// </summary>
        protected void StartSpeedMeter()
        {
            _speedWatchingThread = new Thread(new ThreadStart(WatchSpeed));
            _speedWatchingThread.IsBackground = true;
            _speedWatchingThread.Start();
        }

        /// <summary>
        /// Stops the speed meter and sets the download speed to 0
        /// </summary>
        protected void StopSpeedMeter()
        {
            DownloadSpeed = 0;
        }

        /// <summary>
        /// Watches the speed of the download as long as the download's state is DownloadState.Downloading
        /// </summary>
        protected void WatchSpeed()
        {
            while (_currentState == DownloadState.Downloading)
            {
                try
                {
                    // Get stream length
                    long sizebeforewaiting = _currentSize;
                    // Parts of the file
                    Thread.Sleep(4000);
                    long sizeafterwaiting = _currentSize - sizebeforewaiting;
                    
                    // Calculate download speed
                    DownloadSpeed = sizeafterwaiting / 4096;
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Error calculating download speed.@" + e);
                    DownloadSpeed = 0;
                }
            }
            DownloadSpeed = 0;
        }

        /// <summary>
        /// Comparer
        /// </summary>
        /// <param name="other">The other download to compare to</param>
        /// <returns>Positive number, if the specified default is greater than the other</returns>
        public int CompareTo(AbstractDownload other)
        {
            return UID.CompareTo(other.UID);
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Filters a string so that it can be used as a filename
        /// </summary>
        /// <param name="fileName">The string to be filtered</param>
        /// <returns>The same string, so that it does not contain any fobidden character</returns>
        private string FilterForFileName(string fileName)
        {
            fileName = fileName.Replace(":", "");
            fileName = fileName.Replace("*", "");
            fileName = fileName.Replace("?", "");
            fileName = fileName.Replace("<", "");
            fileName = fileName.Replace(" ", "_");
            fileName = fileName.Replace(">", "");
            fileName = fileName.Replace("|", "");
            fileName = fileName.Replace("/", "");
            fileName = fileName.Replace("'", "");
            fileName = fileName.Replace("!", "");
            fileName = fileName.Replace("\"", "");
            fileName = fileName.Replace("\\", "");
            fileName = fileName.Replace("\"", "");
            return fileName;
        }
    }
}
