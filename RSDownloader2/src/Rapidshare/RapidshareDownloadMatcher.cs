/*
 * Claims rapidshare.com links for the transfer framework and builds resumable HTTP downloads for
 * them. Match scores a target 90 when its lowercased text starts with the rapidshare prefix, and 0
 * otherwise. Initialize then creates the download, renames '.rar.html' targets and attaches the
 * request modifiers given to the constructor.
 */
using System;
using System.Collections.Generic;
using Edapi.Downloading;
using System.IO;
using Edapi.Credentials;

namespace RSDownloader2.Rapidshare
{
    public class RapidshareDownloadMatcher : TransferMatcher
    {
        private List<AbstractRequestModifier> _modifiers = new List<AbstractRequestModifier>();

        public RapidshareDownloadMatcher(List<AbstractRequestModifier> modifiers)
            : base("Rapidshare.com download.")
        {
            _modifiers = modifiers;
        }

        public override int Match(string destination, string target)
        {
            if (target.ToLower().StartsWith("http://rapidshare.com"))
            {
                return 90;
            }
            return 0;
        }

        public override AbstractDownload Initialize(string destination, string target)
        {
            HttpResumeableDownload dld = new HttpResumeableDownload(target, destination);
            // The whole name is lowercased as well, so 'A.rar.html' becomes 'a.rar'. The
            // destination path and FileInfo are then rebuilt from that name so they match it.
            if (target.ToLower().EndsWith(".rar.html"))
            {
                dld.DownloadFilename = dld.DownloadFilename.ToLower().Replace(".rar.html", ".rar");
                dld.DestinationFolder = Path.GetFullPath(destination);
                dld.Destination = Path.Combine(destination, dld.DownloadFilename);
                dld.DestinationFile = new FileInfo(Path.Combine(destination, dld.DownloadFilename)); 
            }
            dld.RequestModifiers = _modifiers;
            return dld;
        }
    }
}
