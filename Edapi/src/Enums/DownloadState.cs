namespace Edapi.Enums
{
    /// <summary>
    /// Simply an enumeration of all the possible statuses for transfers.
    /// </summary>
    public enum DownloadState
    {
        /// <summary>
        /// Listed first, so it is the default value of an unset DownloadState.
        /// </summary>
        Undefined,
        Queued,
        Downloading,
        Failed,
        Paused,
        Finished,
        Stopped,
        Initializing,
        Abzocked
    }
}
