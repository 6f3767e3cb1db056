/*
 * Carries the one download whose state or progress changed. The manager passes it on unchanged
 * from its state, percentage and queue events.
 */
using System;
namespace Edapi.Downloading.EventArgs
{
	public class DownloadStatusChangedEventArgs
	{
		public DownloadStatusChangedEventArgs(AbstractDownload downloadObject)
		{
			_downloadObject = downloadObject;
		}

		public AbstractDownload DownloadObject
		{
			get
			{
				return _downloadObject;
			}
			set
			{
				_downloadObject = value;
			}
		}

		#region FIELDS
		private AbstractDownload _downloadObject;
		#endregion
	}
}
