/*
 * Names four connection states; OFFLINE is zero, the default value.
 */
namespace RSDownloader2.Rapidshare.Enums
{
    public enum RapidshareConnectionState
    {
        OFFLINE,
        CONNECTED,
        FAILED,
        UNDEFINED
    }
}
