using System.Windows.Forms;
using System.Drawing;
using Edapi.Managers;
using Edapi;
using System.Collections.Generic;
using Edapi.Downloading;
using RSDownloader2.Forms;

using RSDownloader2.Localization;


namespace RSDownloader2.Controls
{ 
    /// <summary>
    /// Custom listview, specifically made for the downloader.
    /// Inludes colors for the items and double buffering for smooth updates.
    /// </summary>
    public class DownloadListView : ListView
    {
        public DownloadListView()
        {
            // Double buffering keeps frequent progress updates from flickering.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        #region Properties

        /// <summary>
        /// Getser and setter for the background color used in the Failed state.
        /// </summary>
        public Color FailedColor
        {
            get { return _failedColor; }
            set { _failedColor = value; }
        }

        /// <summary>
        /// Getser and setter for the background color used in the Queue state.
        /// </summary>
        public Color QueuedColor
        {
            get { return _queuedColor; }
            set { _queuedColor = value; }
        }

        /// <summary>
        /// Getser and setter for the background color used in the Download state.
        /// </summary>
        public Color DownloadingColor
        {
            get { return _downloadingColor; }
            set { _downloadingColor = value; }
        }

        /// <summary>
        /// Getser and setter for the background color used in the Pauze state.
        /// </summary>
        public Color PauzedColor
        {
            get { return _pauzedColor; }
            set { _pauzedColor = value; }
        }

        /// <summary>
        /// Getser and setter for the background color used in the Finished state.
        /// </summary>
        public Color FinishedColor
        {
            get { return _finishedColor; }
            set { _finishedColor = value; }
        }

        /// <summary>
        /// Getser and setter for the background color used in the Stopped state.
        /// </summary>
        public Color StoppedColor
        {
            get
            {
                return _stoppedColor;
            }
            set
            {
                _stoppedColor = value;
            }
        }

        #endregion

        #region overriden methods

        /// <summary>
        /// Overrides the base class method. The base impementation is used for a DragAndDrop action,
        /// but this caused flickers in the listview.
        /// </summary>
        /// <param name="m"></param>
        protected override void OnNotifyMessage(Message m)
        {
            // Notify message 0x14 is not passed to the base class. This avoids the flicker that
            // the base handling caused during drag and drop. All other messages still reach the
            // base class.
            if (m.Msg != 0x14) base.OnNotifyMessage(m);
        }

        #endregion

        #region Fields

        /// <summary>
        /// These are the default background colours for each download state. Finished, paused and
        /// stopped share the same colour, so these states look alike unless the properties are
        /// changed.
        /// </summary>
        private Color _downloadingColor = Color.SkyBlue;
        private Color _failedColor = Color.LightSalmon;
        private Color _finishedColor = Color.SlateGray;
        private Color _pauzedColor = Color.SlateGray;
        private Color _queuedColor = Color.White;
        private Color _stoppedColor = Color.SlateGray;

        #endregion fields
    }
}
