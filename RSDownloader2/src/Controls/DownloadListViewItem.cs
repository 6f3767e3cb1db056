/*
 * Shows one download as a list row. The constructor makes four empty cells, and UpdateItem fills
 * them each time it is called. The row's own HTML colour wins over everything else; without one,
 * the row takes the DownloadListView's colour for the download's current state.
 */
using System.Drawing;
using System.Windows.Forms;
using Edapi.Downloading;
using Edapi.Enums;

namespace RSDownloader2.Controls
{
    /// <summary>
    /// A row of the DownloadListView: the download's file, size, progress and state.
    /// </summary>
    public class DownloadListViewItem : ListViewItem
    {
        private readonly AbstractDownload _download;

        /// <summary>
        /// The four empty strings create sub-items 0 to 3, matching the File, Size, Progress and
        /// State columns, so UpdateItem can index them directly.
        /// </summary>
        public DownloadListViewItem(AbstractDownload download)
            : base(new string[] { "", "", "", "" })
        {
            _download = download;
        }

        public AbstractDownload Download
        {
            get { return _download; }
        }

        /// <summary>
        /// Shows the download as it is now, in its colour or else in the list's colour for its state.
        /// </summary>
        public void UpdateItem()
        {
            SubItems[0].Text = _download.DownloadFilename;
            SubItems[1].Text = (_download.DownloadSize / 1024) + " KB";
            SubItems[2].Text = _download.DownloadPercentage + " %";
            SubItems[3].Text = _download.CurrentState.ToString();
            // This is null while the row isn't in a list or sits in a plain ListView. The
            // background is then left unchanged.
            DownloadListView list = ListView as DownloadListView;
            if (!string.IsNullOrEmpty(_download.ItemColorHtml))
            {
                // ColorTranslator.FromHtml accepts forms such as "#FF0000" or a named colour, and
                // throws on text it can't parse.
                BackColor = ColorTranslator.FromHtml(_download.ItemColorHtml);
            }
            else if (list != null)
            {
                BackColor = StateColor(list, _download.CurrentState);
            }
        }

        private static Color StateColor(DownloadListView list, DownloadState state)
        {
            // Any state not listed, such as a queued one, gets QueuedColor.
            switch (state)
            {
                case DownloadState.Downloading:
                    return list.DownloadingColor;
                case DownloadState.Failed:
                    return list.FailedColor;
                case DownloadState.Paused:
                    return list.PauzedColor;
                case DownloadState.Finished:
                    return list.FinishedColor;
                case DownloadState.Stopped:
                    return list.StoppedColor;
                default:
                    return list.QueuedColor;
            }
        }
    }
}
