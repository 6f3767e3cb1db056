using System;
using System.Windows.Forms;
using RSDownloader2.Rapidshare;

namespace RSDownloader2.Controls
{
    /// <summary>
    /// A row of the links list: the link's URL and, once checked, its size. It is ticked unless the
    /// link is known broken, and shows its link's check when it ends.
    /// </summary>
    public class RapidshareLinkListViewItem : ListViewItem
    {
        private readonly RapidshareLink _rapidshareLink;
        private readonly ListView _list;

        public RapidshareLinkListViewItem(RapidshareLink rapidshareLink, ListView list)
            : base(new string[] { "", rapidshareLink.Url, "" })
        {
            _rapidshareLink = rapidshareLink;
            _list = list;
            _rapidshareLink.CheckFinished += RapidshareLink_CheckFinished;
            ShowLink();
        }

        public RapidshareLink RapidshareLink
        {
            get { return _rapidshareLink; }
        }

        public string Url
        {
            get { return _rapidshareLink.Url; }
        }

        private void RapidshareLink_CheckFinished(object sender, EventArgs e)
        {
            if (_list.IsHandleCreated)
            {
                _list.BeginInvoke(new MethodInvoker(ShowLink));
            }
        }

        private void ShowLink()
        {
            SubItems[2].Text = _rapidshareLink.IsWorking == true ? (_rapidshareLink.Size / 1024.0).ToString("0.0") + " KB" : "";
            Checked = _rapidshareLink.IsWorking != false;
        }
    }
}
