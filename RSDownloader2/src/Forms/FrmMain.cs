/*
 * Lists every download of Program.DownloadManager, one DownloadListViewItem per download object.
 * The constructor subscribes to the manager's three events, and OnFormClosed unsubscribes. Each
 * event is forwarded to ShowDownload on the window's thread, which creates the row on first sight
 * and then refreshes it. Load adds the downloads that already existed. The tool strip buttons act
 * on the selected rows by the download's UID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Edapi.Downloading;
using Edapi.Downloading.EventArgs;
using Edapi.Enums;
using RSDownloader2.Controls;

namespace RSDownloader2.Forms
{
	/// <summary>
	/// The main window: the downloads of the download manager, and the tool strip that acts on them.
	/// </summary>
	public partial class FrmMain : LocalizingForm
	{
		private delegate void dlgShowDownload(AbstractDownload download);

		/// <summary>
		/// Guarantees one row per download object. Lookups go through this map, never through the
		/// ListView.
		/// </summary>
		private readonly Dictionary<AbstractDownload, DownloadListViewItem> _items = new Dictionary<AbstractDownload, DownloadListViewItem>();

		public FrmMain()
		{
			InitializeComponent();
			lstDownloads.ListViewItemSorter = new DownloadListViewItemComparer();
			// Subscribing happens before the window has a handle. Events raised until then are
			// dropped by the IsHandleCreated check, and FrmMain_Load shows those downloads
			// instead.
			Program.DownloadManager.DownloadQueued += DownloadManager_DownloadChanged;
			Program.DownloadManager.DownloadStateChanged += DownloadManager_DownloadChanged;
			Program.DownloadManager.DownloadPercentageChanged += DownloadManager_DownloadChanged;
		}

		/// <summary>
		/// Shows the download, adding its row when it has none yet.
		/// </summary>
		private void ShowDownload(AbstractDownload download)
		{
			DownloadListViewItem item;
			if (!_items.TryGetValue(download, out item))
			{
				item = new DownloadListViewItem(download);
				_items.Add(download, item);
				lstDownloads.Items.Add(item);
				lstDownloads.Sort();
			}
			// This runs after Items.Add, so a new row is already in lstDownloads and UpdateItem
			// can apply the list's state colour.
			item.UpdateItem();
		}

		private List<AbstractDownload> SelectedDownloads()
		{
			List<AbstractDownload> downloads = new List<AbstractDownload>();
			foreach (DownloadListViewItem item in lstDownloads.SelectedItems)
			{
				downloads.Add(item.Download);
			}
			return downloads;
		}

		#region Events

		/// <summary>
		/// Comes on the manager's and the downloads' threads; the row is updated on the window's.
		/// </summary>
		private void DownloadManager_DownloadChanged(object sender, DownloadStatusChangedEventArgs args)
		{
			// BeginInvoke needs a handle and returns without waiting, so the download thread is
			// never blocked by drawing.
			if (IsHandleCreated)
			{
				BeginInvoke(new dlgShowDownload(ShowDownload), args.DownloadObject);
			}
		}

		private void FrmMain_Load(object sender, EventArgs e)
		{
			foreach (AbstractDownload download in Program.DownloadManager.Links)
			{
				ShowDownload(download);
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			Program.DownloadManager.DownloadQueued -= DownloadManager_DownloadChanged;
			Program.DownloadManager.DownloadStateChanged -= DownloadManager_DownloadChanged;
			Program.DownloadManager.DownloadPercentageChanged -= DownloadManager_DownloadChanged;
			base.OnFormClosed(e);
		}

		private void btnAddLinks_Click(object sender, EventArgs e)
		{
			new FrmAddLinks().ShowDialog(this);
		}

		private void btnSettings_Click(object sender, EventArgs e)
		{
			new FrmSettings().ShowDialog(this);
		}

		private void btnStart_Click(object sender, EventArgs e)
		{
			foreach (AbstractDownload download in SelectedDownloads())
			{
				// A paused, failed, stopped or queued download is started. A running or finished
				// one is skipped.
				if (download.CurrentState != DownloadState.Downloading && download.CurrentState != DownloadState.Finished)
				{
					Program.DownloadManager.StartDownload(download.UID);
				}
			}
		}

		private void btnPause_Click(object sender, EventArgs e)
		{
			foreach (AbstractDownload download in SelectedDownloads())
			{
				if (download.CurrentState == DownloadState.Downloading)
				{
					Program.DownloadManager.PauzeDownload(download.UID);
				}
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			foreach (AbstractDownload download in SelectedDownloads())
			{
				Program.DownloadManager.CancelDownload(download.UID);
			}
		}

		#endregion

		#region Localization

		public override void Localize()
		{
			base.Localize();
			// Tool strip items and column headers are not Controls, so TranslateControlTexts
			// misses them and they are set by key here. A missing key shows the key itself.
			LocMan.TranslateControlTexts(this);
			btnAddLinks.Text = LocMan.Translate("FrmMain_btnAddLinks_text");
			btnSettings.Text = LocMan.Translate("FrmMain_btnSettings_text");
			btnStart.Text = LocMan.Translate("FrmMain_btnStart_text");
			btnPause.Text = LocMan.Translate("FrmMain_btnPause_text");
			btnCancel.Text = LocMan.Translate("FrmMain_btnCancel_text");
			clhFile.Text = LocMan.Translate("FrmMain_clhFile_text");
			clhSize.Text = LocMan.Translate("FrmMain_clhSize_text");
			clhProgress.Text = LocMan.Translate("FrmMain_clhProgress_text");
			clhState.Text = LocMan.Translate("FrmMain_clhState_text");
		}

		#endregion
	}
}
