/*
 * Tallies a dictionary of downloads by state, for example for the manager's QueueEmpty event. The
 * constructor keeps the dictionary and counts it at once, so the counts stay a snapshot until
 * ProcessList runs again.
 */
using System;
using System.Collections.Generic;
namespace Edapi.Downloading.EventArgs
{
	public class DownloadListStatusEventArgs
	{
		public DownloadListStatusEventArgs(IDictionary<int, AbstractDownload> downloadList)
		{
			_downloadList = downloadList;
			ProcessList();
		}

		public int FailedCount
		{
			get
			{
				return _failedCount;
			}
			set
			{
				_failedCount = value;
			}
		}

		public int QueuedCount
		{
			get
			{
				return _queuedCount;
			}
			set
			{
				_queuedCount = value;
			}
		}

		public int FinishedCount
		{
			get
			{
				return _finishedCount;
			}
			set
			{
				_finishedCount = value;
			}
		}

		/// <summary>
		/// Reports the Stopped tally, the state CancelDownload gives to cancelled downloads.
		/// </summary>
		public int CanceledCount
		{
			get
			{
				return _stoppedCount;
			}
			set
			{
				_stoppedCount = value;
			}
		}

		/// <summary>
		/// Processes the list and gathers all statistics.
		/// </summary>
		public void ProcessList()
		{
			// A null list leaves every count at zero. ResetCounts runs first, so calling this
			// again recounts rather than adding to the old totals.
			if (_downloadList != null)
			{
				ResetCounts();
				foreach (AbstractDownload downloadObject in _downloadList.Values)
				{
					switch (downloadObject.CurrentState)
					{
						case Enums.DownloadState.Finished:
							_finishedCount++;
							break;
						case Enums.DownloadState.Failed:
							_failedCount++;
							break;
						case Enums.DownloadState.Queued:
							_queuedCount++;
							break;
						case Enums.DownloadState.Stopped:
							_stoppedCount++;
							break;
						// Downloading, Paused and other states are counted nowhere, so the four
						// counts can sum to less than the list size.
						default:
					break;
					}
				}
			}
		}

		/// <summary>
		/// Resets all counts.
		/// </summary>
		protected void ResetCounts()
		{
			_failedCount = 0;
			_queuedCount = 0;
			_finishedCount = 0;
			_stoppedCount = 0;
		}

		#region FIELDS
		protected IDictionary<int, AbstractDownload> _downloadList;
		protected int _failedCount;
		protected int _finishedCount;
		protected int _queuedCount;
		protected int _stoppedCount;
		#endregion
	}
}
