using System.Windows.Forms;
using Edapi.Downloading;
using Edapi.Downloading.Segmenting;
using Edapi.Pluging;

namespace SegmentedPlugin
{
    /// <summary>
    /// Example plug-in: while it is enabled, http:// links to .iso files are downloaded in segments.
    /// Drop SegmentedPlugin.dll into the client's plugins folder and tick it in Settings > Plugins.
    /// </summary>
    public class SegmentedPlugin : PluginBase
    {
        private readonly SegmentedMatcher _matcher = new SegmentedMatcher();

        public SegmentedPlugin()
            : base("Segmented .iso downloads", "RSDownloader2", "1.0")
        {
        }

        public override void Register()
        {
            Context.RegisterMatcher(_matcher);
        }

        public override void Unregister()
        {
            Context.UnregisterMatcher(_matcher);
        }

        public override void ShowDetails()
        {
            MessageBox.Show(Name + " " + Version + " by " + Author, Name);
        }
    }

    /// <summary>
    /// Picks http:// links to .iso files, above the plain HTTP matcher, for a SegmentedDownload.
    /// </summary>
    public class SegmentedMatcher : TransferMatcher
    {
        public SegmentedMatcher()
            : base("Segmented HTTP download of .iso files.")
        {
        }

        public override int Match(string destination, string target)
        {
            string url = target.ToLower();
            return (url.StartsWith("http://") && url.EndsWith(".iso")) ? 85 : 0;
        }

        public override AbstractDownload Initialize(string destination, string target)
        {
            return new SegmentedDownload(target, destination);
        }
    }
}
