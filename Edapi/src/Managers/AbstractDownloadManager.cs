using System;
using System.Threading;
using System.Collections.Generic;
using Edapi.Downloading;
using Edapi.Downloading.EventArgs;
using System.Collections;
using Edapi.Enums;

namespace Edapi.Managers
{
	/// <summary>
	/// UGLY, whole class.
	/// </summary>
	public abstract class AbstractDownloadManager
	{
		#region EVENTS
		/// <summary>
		/// The delegate type for the DownloadStateChanged Event on IDownloadable.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		public delegate void DownloadStateChangedHandler(object sender,
			DownloadStatusChangedEventArgs args);
		public delegate void DownloadPercentageChangedHandler(object sender,
			DownloadStatusChangedEventArgs args);
		public delegate void DownloadQueuedHandler(object sender,
			DownloadStatusChangedEventArgs args);
		public delegate void QueueEmptyHandler(object sender,
			DownloadListStatusEventArgs args);
		public delegate void DownloadQuotaUpdated(object sender,
			long newValue);
		public event DownloadStateChangedHandler DownloadStateChanged;
		public event DownloadPercentageChangedHandler DownloadPercentageChanged;
		public event DownloadQueuedHandler DownloadQueued;
		public event QueueEmptyHandler QueueEmpty;
		public event DownloadQuotaUpdated DownloadQuotaChanged;
		#endregion

		#region 
		/// <summary>
		/// Shared with the watcher thread; changed and read under _listLock.
		/// </summary>
		private IDictionary<int, AbstractDownload> _downloadList = new Dictionary<int, AbstractDownload>();
		/// <summary>
		/// Guards the download list and the add queue, which callers and the watcher thread share.
		/// </summary>
		protected readonly object _listLock = new object();
		protected int _downloadListWatcherThreadDelay = 500;
		protected Thread _downloadListWatcherThread;

		protected int _maxThreads = 1;
		/// <summary>
		/// The number of running downloads. It goes up in StartDownload and down on finish, final
		/// failure or cancel, atomically, since downloads finish on threads of their own.
		/// </summary>
		protected int _runCount;
		private long _totalQuota = 0;
		private int _tries = 1;
		private List<AbstractDownload> _addQueue = new List<AbstractDownload>();
		#endregion

		public AbstractDownloadManager()
		{
			// The watcher thread starts inside the base constructor, before any derived
			// constructor body runs, so WatchList can run before derived fields are set.
			StartDownloadListWatcherThread();
		}

		/// <summary>
		/// Inits the manager with the given number of simultanious downloads.
		/// </summary>
		/// <param name="maxThreads"></param>
		public AbstractDownloadManager(int maxThreads)
		{
			_maxThreads = maxThreads;
			StartDownloadListWatcherThread();
		}

		/// <summary>
		/// The maximum number of allowed threads.
		/// </summary>
		public virtual int MaxThreads
		{
			get
			{
				return _maxThreads;
			}
			set
			{
				_maxThreads = value;
			}
		}

		public virtual int DownloadListWatcherThreadDelay
		{
			get
			{
				return _downloadListWatcherThreadDelay;
			}
			set
			{
				_downloadListWatcherThreadDelay = value;
			}
		}

		public long TotalQuota
		{
			get
			{
				return _totalQuota;
			}
			set
			{
				// The event fires only when the value actually changes.
				if (value != _totalQuota)
				{
					_totalQuota = value;
					if (DownloadQuotaChanged != null)
					{
						DownloadQuotaChanged(this, value);
					}
				}
			}
		}

		/// <summary>
		/// The total of retries allowed before a failiure
		/// is permanent.
		/// </summary>
		public int Tries
		{
			get
			{
				return _tries;
			}
			set
			{
				_tries = value;
				// Static, so setting Tries on any manager changes the retry limit for every
				// download.
				AbstractDownload.MaxTries = Tries;
			}
		}

		/// <summary>
		/// Function that begins watching the downloadlist.
		/// </summary>
		protected abstract void WatchList();

		public IDictionary<int, AbstractDownload> DownloadList
		{
			get
			{
				return _downloadList;
			}
			set
			{
				_downloadList = value;
			}
		}

		/// <summary>
		/// The addqueue needed when adding a download.
		/// </summary>
		public List<AbstractDownload> AddQueue
		{
			get
			{
				return _addQueue;
			}
			set
			{
				_addQueue = value;
			}
		}

		/// <summary>
		/// Attaches to all events of the downloadobject.
		/// </summary>
		/// <param name="downloadObject"></param>
		protected virtual void AttachEvents(AbstractDownload downloadObject)
		{
			downloadObject.DownloadStateChanged += DownloadObject_DownloadStateChanged;
			downloadObject.DownloadPercentageChanged += DownloadObject_DownloadPercentageChanged;
		}

		/// <summary>
		/// Inits the "list watcher thread" that checks the downloadlist 
		/// for changes.
		/// </summary>
		protected virtual void StartDownloadListWatcherThread()
		{
			_downloadListWatcherThread = new Thread(WatchList);
			_downloadListWatcherThread.IsBackground = true;
			_downloadListWatcherThread.Start();
		}

		/// <summary>
		/// Switches the two downloads ID's by removing them from the dictionary
		/// and re-adding them.
		/// </summary>
		/// <param name="dlThis"></param>
		/// <param name="dlThat"></param>
		public virtual void Switch(AbstractDownload dlThis, AbstractDownload dlThat)
		{
			// Both entries are removed before the UIDs are swapped, so re-adding them cannot
			// collide on a key. Both downloads must already be in the list, or Add will fail.
			lock (_listLock)
			{
				_downloadList.Remove(dlThis.UID);
				_downloadList.Remove(dlThat.UID);
				int tmp = dlThis.UID;
				dlThis.UID = dlThat.UID;
				dlThat.UID = tmp;
				_downloadList.Add(dlThis.UID, dlThis);
				_downloadList.Add(dlThat.UID, dlThat);
			}
		}

		/// <summary>
		/// Flushes the queue to the downloadlist
		/// </summary>
		protected void FlushQueue()
		{
			// The queue is taken whole under the lock, so a download queued meanwhile waits for the
			// next flush. A UID that is already in the list makes Add throw.
			List<AbstractDownload> queued;
			lock (_listLock)
			{
				queued = new List<AbstractDownload>(AddQueue);
				AddQueue.Clear();
			}
			foreach (AbstractDownload download in queued)
			{
				AttachEvents(download);
				lock (_listLock)
				{
					_downloadList.Add(download.UID, download);
				}
				// The state is set after the events are attached, so this state change reaches the
				// manager's handlers.
				download.CurrentState = DownloadState.Queued;
				if (DownloadQueued != null)
				{
					DownloadQueued(this, new DownloadStatusChangedEventArgs(download));
				}
			}
		}

		/// <summary>
		/// Queues all downloads in the list.
		/// </summary>
		/// <param name="downloadObjects"></param>
		public virtual void QueueDownloads(List<AbstractDownload> downloadObjects)
		{
			// Queued items join the list only when the watcher thread next flushes the queue.
			lock (_listLock)
			{
				AddQueue.AddRange(downloadObjects);
			}
		}

		/// <summary>
		/// Queues the given downloadObject and attaches to the events.
		/// </summary>
		/// <param name="downloadObject"></param>
		public virtual void QueueDownload(AbstractDownload downloadObject)
		{
			if (downloadObject != null)
			{
				lock (_listLock)
				{
					AddQueue.Add(downloadObject);
				}
			}
		}

		/// <summary>
		/// Starts the download with the given id.
		/// </summary>
		/// <param name="uid"></param>
		public virtual void StartDownload(int uid)
		{
			AbstractDownload download = TryGetDownloadObject(uid);
			if (download != null)
			{
				// Resuming a paused download, or starting a running one, is not counted again,
				// because it was counted when it first started.
				if (download.CurrentState != DownloadState.Paused && download.CurrentState != DownloadState.Downloading)
				{
					Interlocked.Increment(ref _runCount);
				}
				download.Start();
			}
		}

		/// <summary>
		/// Pauzes the download with the given id.
		/// </summary>
		/// <param name="uid"></param>
		public virtual void PauzeDownload(int uid)
		{
			AbstractDownload download = TryGetDownloadObject(uid);
			if (download != null)
			{
				System.Diagnostics.Trace.WriteLine("Paused " + uid);
				download.Pause();
			}
		}

		/// <summary>
		/// Stops the download and removed it from the queue.
		/// </summary>
		/// <param name="uid"></param>
		public virtual void CancelDownload(int uid)
		{
			AbstractDownload download = TryGetDownloadObject(uid);
			if (download != null)
			{
				if (download.CurrentState == DownloadState.Downloading
					|| download.CurrentState == DownloadState.Paused)
				{
					// Only Downloading and Paused downloads hold a run slot.
					Interlocked.Decrement(ref _runCount);
				}
				System.Diagnostics.Trace.WriteLine("Canceled " + uid);
				if (download.CurrentState != DownloadState.Finished)
				{
					download.Cancel();
				}
				// The state is set after Cancel, so whatever state Cancel leaves is overwritten.
				download.CurrentState = DownloadState.Stopped;
				lock (_listLock)
				{
					DownloadList.Remove(uid);
				}
			}
		}

		/// <summary>
		/// Tries to Get the downloadobject from the list.
		/// </summary>
		/// <returns></returns>
		protected virtual AbstractDownload TryGetDownloadObject(int uid)
		{
			// A missing UID is logged and returns null instead of throwing.
			try
			{
				lock (_listLock)
				{
					return _downloadList[uid];
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Could'nt get ID[" + uid + "] from list.@" + ex.ToString());
			}
			return null;
		}

		/// <summary>
		/// Helper function that Updates the downloadState for the given
		/// downloader that is in the list.
		/// </summary>
		/// <param name="uid"></param>
		/// <param name="newState"></param>
		/// <returns></returns>
		protected virtual Exception UpdateDownloadState(int uid, DownloadState newState)
		{
			// Returns the exception instead of throwing, and returns null on success.
			try
			{
				_downloadList[uid].CurrentState = newState;
			}
			catch (Exception ex)
			{
				return ex;
			}
			return null;
		}

		/// <summary>
		/// Event to be fired by the downloadObject, to update us.
		/// if error => retry XX times before total failiure.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected virtual void DownloadObject_DownloadStateChanged(object sender, DownloadStatusChangedEventArgs args)
		{
			if (args.DownloadObject.CurrentState == DownloadState.Finished)
			{
				Interlocked.Decrement(ref _runCount);
			}
			if (args.DownloadObject.CurrentState == DownloadState.Failed)
			{
				// Tries counts failures. For example, with MaxTries 2 a download is restarted
				// after its first and second failure and given up after its third.
				args.DownloadObject.Tries++;
				// A retry keeps the run slot. Only a final failure releases it.
				if (args.DownloadObject.Tries <= AbstractDownload.MaxTries)
				{
					System.Diagnostics.Trace.WriteLine("[" + args.DownloadObject.UID + "] failed, restarting! (Try " + 
						args.DownloadObject.Tries + " of " + AbstractDownload.MaxTries + ")");
					args.DownloadObject.HasRetried = true;
					args.DownloadObject.Start();
				}
				else
				{
					Interlocked.Decrement(ref _runCount);
				}
			}
			if (args.DownloadObject.CurrentState == DownloadState.Finished
				&& !args.DownloadObject.Upload)
			{
				// Only finished transfers that are not uploads add to the downloaded volume.
				TotalQuota = TotalQuota + args.DownloadObject.CurrentSize;
			}
			if (DownloadStateChanged != null)
			{
				DownloadStateChanged(this, args);
			}
			// Fires after every state change once nothing is queued, downloading or paused, so it
			// can fire more than once.
			if (QueueIsEmpty() && QueueEmpty != null)
			{
				DownloadListStatusEventArgs listStatus;
				lock (_listLock)
				{
					listStatus = new DownloadListStatusEventArgs(_downloadList);
				}
				QueueEmpty(this, listStatus);
			}
		}

		/// <summary>
		/// Event that passes the downloadObject's event to the client.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected virtual void DownloadObject_DownloadPercentageChanged(object sender, DownloadStatusChangedEventArgs args)
		{
			if (DownloadPercentageChanged != null)
			{
				DownloadPercentageChanged(this, args);
			}
		}

		/// <summary>
		/// Event that passes the downloadObject's event to the client.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected virtual void DownloadObject_DownloadQueued(object sender, DownloadStatusChangedEventArgs args)
		{
			if (DownloadQueued != null)
			{
				DownloadQueued(this, args);
			}
		}

		/// <summary>
		/// Checks whether the queue is empty.
		/// </summary>
		/// <returns></returns>
		public bool QueueIsEmpty()
		{
			// Failed, Finished and Stopped downloads count as done.
			lock (_listLock)
			{
				foreach (AbstractDownload download in _downloadList.Values)
				{
					if (download.CurrentState == DownloadState.Queued
						|| download.CurrentState == DownloadState.Downloading
						|| download.CurrentState == DownloadState.Paused)
					{
						return false;
					}
				}
			}
			return true;
		}
	}
}
