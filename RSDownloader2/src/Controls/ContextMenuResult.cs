/*
 * Names the results a context menu can report, each fixed to an explicit, non-sequential integer
 * value.
 */
namespace RSDownloader2.Controls
{
    public enum ContextMenuResult
    {
        ContextMenuError = 0,
        NoUserFeedback = 1,
        Cut = 25,
        Copy = 26,
        Paste = 27,
        CreateShortcut = 17,
        Delete = 18,
        Rename = 19,
        Properties = 20,
        SharingAndSecurity = 94
    }
}
