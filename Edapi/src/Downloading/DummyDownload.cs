/*
 * Simulates a download without any network traffic. StartDownload raises DownloadPercentage by one
 * every 100 ms and switches to Failed once the percentage passes 50, unless Tries is exactly 1;
 * with Tries at 1 it reaches 100 after about ten seconds and finishes.
 */
using System.Threading;
using Edapi.Downloading.EventArgs;
using Edapi.Credentials;
using Edapi.Enums;

namespace Edapi.Downloading
{
    public class DummyDownload : AbstractDownload
    {
        public DummyDownload(string downloadUrl, string destination)
        {
            _downloadUrl = downloadUrl;
            Destination = destination;
        }

        /// <summary>
        /// The modifier goes into the static list that every download shares.
        /// </summary>
        public DummyDownload(string downloadUrl, string destination, AbstractRequestModifier requestModifier)
        {
            DownloadUrl = downloadUrl;
            Destination = destination;
            RequestModifiers.Add(requestModifier);
            CurrentState = DownloadState.Queued;
        }

        #region Base class overrides

        protected override void StartDownload()
        {
            CurrentState = DownloadState.Downloading;
            while (DownloadPercentage != 100 && CurrentState != DownloadState.Failed)
            {
                if (DownloadPercentage > 50 && Tries != 1)
                {
                    CurrentState = DownloadState.Failed;
                }
                else
                {
                    DownloadPercentage += 1;
                    Thread.Sleep(100);
                }
            }
            // Cancel or Pause from another thread doesn't end the loop, but the Stopped or Paused
            // state they set keeps Finished from being set here.
            if (CurrentState == DownloadState.Downloading)
            {
                CurrentState = DownloadState.Finished;
            }
        }

        public override void Cancel()
        {
            CurrentState = DownloadState.Stopped;
        }
        public override void Pause()
        {
            CurrentState = DownloadState.Paused;
        }
        #endregion
    }
}
