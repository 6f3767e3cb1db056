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
	public class StandardDownloadManager : AbstractDownloadManager
	{
		private bool _watchList = true;

		public StandardDownloadManager()
			: this(1)
		{

		}

		public StandardDownloadManager(int maxThreads)
			: base(maxThreads)
		{
			// Replaces the base dictionary with a sorted one, so the watcher goes through
			// downloads in UID order.
			InitList();
		}

		public List<AbstractDownload> Links
		{
			get
			{
				lock (_listLock)
				{
					return new List<AbstractDownload>(DownloadList.Values);
				}
			}
		}

		/// <summary>
		/// Allows you to disable the watcher thread.
		/// </summary>
		public bool EnableWatching
		{
			get
			{
				return _watchList;
			}
			set
			{
				_watchList = value;
			}
		}

		/// <summary>
		/// Inits the download list.
		/// </summary>
		protected void InitList()
		{
			DownloadList = new SortedList<int, AbstractDownload>();
		}

		/// <summary>
		/// Watches the list for changes.
		/// </summary>
		protected override void WatchList()
		{

			// Never exits. When watching is off it still flushes the add queue, but starts
			// nothing.
			while (true)
			{
				while (_watchList)
				{
					foreach (AbstractDownload link in Links)
					{
						// Starts queued downloads only while fewer than _maxThreads are running.
						if (link.CurrentState == DownloadState.Queued && _runCount < _maxThreads)
						{
							System.Diagnostics.Trace.WriteLine("DM started " + link.UID + " [" + _runCount + "/" + _maxThreads + "]");
							StartDownload(link.UID);
						}
					}
					// New downloads join the list only here, after the loop over a copy of it.
					FlushQueue();
					Thread.Sleep(DownloadListWatcherThreadDelay);
				}
				Thread.Sleep(DownloadListWatcherThreadDelay);
				FlushQueue();
			}
		}
	}
}
