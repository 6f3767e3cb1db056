using System.Collections.Generic;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using Edapi.Credentials;

namespace RSDownloader2.Rapidshare
{
    [Serializable()]
    public class RapidshareLinkBatch
    {
        private int _checked = 0;
        private bool _checking = false;
        private int _total = 0;
        private Dictionary<string, RapidshareLink> _links = new Dictionary<string, RapidshareLink>();

        public RapidshareLinkBatch()
        {
        }
        /// <summary>
        /// Links in this batch
        /// </summary>
        public List<RapidshareLink> Links
        {
            get
            {
                // Builds a new list on every read, so adding to or removing from the returned list
                // never changes the batch.
                List<RapidshareLink> l = new List<RapidshareLink>();
                foreach (KeyValuePair<string, RapidshareLink> p in _links)
                {
                    l.Add(p.Value);
                }
                return l;
            }
        }
        /// <summary>
        /// Whether the batch is currently being checked
        /// </summary>
        public bool Checking
        {
            get { return _checking; }
            set { _checking = value; }
        }
        /// <summary>
        /// The amount of links that were checked so far
        /// </summary>
        public int Checked
        {
            get { return _checked; }
            set { _checked = value; }
        }
        /// <summary>
        /// The total amount of links in this batch
        /// </summary>
        public int Total
        {
            get { return _total; }
            set { _total = value; }
        }

        /// <summary>
        /// The Urls&Links in a string/RapidshareLink dictionary, where the string is the Url, so the duplication detection won't have to iterate through the whole list of links whenever it needs to check them.
        /// </summary>
        public Dictionary<string, RapidshareLink> DictionaryLinks
        {
            get
            {
                return _links;
            }
            set
            {
                _links = value;
            }
        }

        /// <summary>
        /// Add a Rapidshare link to the batch. You can add all kinds of weird text as well, since it'll instantly create a new Rapidshare link object.
        /// </summary>
        /// <param name="url">The url to add as a Rapidshare link</param>
        public void AddLink(string url)
        {
            // Adding is silently ignored while a check runs, because the checking thread
            // enumerates _links and a change would break that loop.
            if (!_checking)
                if (!_links.ContainsKey(url))
                    _links.Add(url, new RapidshareLink(url));
        }

        /// <summary>
        /// Add an already existing Rapidshare link object to the batch.
        /// </summary>
        /// <param name="link">The link.</param>
        public void AddLink(RapidshareLink link)
        {
            // Duplicates are detected by Url only, so a second object with the same Url is
            // discarded even if its other fields differ.
            if (!_checking)
                if (!_links.ContainsKey(link.Url))
                    _links.Add(link.Url, link);
        }

        /// <summary>
        /// Removes a Rapidshare link from the batch. The url doesn't have to be complete - it removes the last link containing the given url.
        /// </summary>
        /// <param name="url">The url to remove. The last url containing this will be removed.</param>
        public void RemoveLink(string url)
        {
            // Substring match: the last key in enumeration order that contains url wins. If
            // nothing matches, removing "" does nothing unless a link was stored under the empty
            // string.
            string remove = "";
            // Removing is ignored while a check runs, as adding is, because the checking thread
            // enumerates _links and a change would break that loop.
            if (_checking) return;
            foreach (KeyValuePair<string, RapidshareLink> link in _links)
            {
                if (link.Key.Contains(url))
                {
                    remove = link.Key;
                }
            }
            _links.Remove(remove);
        }

        /// <summary>
        /// Grabs rapidshare link from any text, so you could also clipboard's copy of Rapidshare link.
        /// </summary>
        /// <param name="text">The text, may contain links.</param>
        /// <param name="allowNonRs">if set to <c>true</c> it is even allowed to grab non rapidshare links.</param>
        public void GrabLinks(string text, bool allowNonRs)
        {
            foreach (RapidshareLink link in GrabRapidshareLinks(text, allowNonRs))
            {
                AddLink(link.Url);
            }
        }

        /// <summary>
        /// Loads links from a file. Valid would be a HTML page with clickable links in it, not necessarily rapidshare ones, tho.
        /// </summary>
        /// <param name="filename">The path to the file we load from.</param>
        /// <returns></returns>
        public static List<RapidshareLink> LoadLinksFromFile(string filename) 
        {
            List<RapidshareLink> l = new List<RapidshareLink>();
            TextReader r = null;
            try
            {
                r = new StreamReader(filename);
                // An unreadable file or a read error is only traced, and the method then returns
                // the links collected so far, which may be none.
                l.AddRange(GrabRapidshareLinks(r.ReadToEnd(),false));
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error parsing links from file.@" + e);
            }
            finally
            {
                if (r != null) r.Close();
            }
            return l;
        }


        /// <summary>
        /// Grabs all the Rapidshare links from some text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="allowNonRapidshare">If set to true it grabs all kind of links.</param>
        /// <returns></returns>
        public static List<RapidshareLink> GrabRapidshareLinks(string text, bool allowNonRapidshare)
        {
            List<RapidshareLink> l = new List<RapidshareLink>();
            Regex reg = new Regex(@"[a-zA-Z]*://([\w-]+\.)+[\w-]+(/[\w- ./~?%&=]*)");
            MatchCollection matches = reg.Matches(text);
            foreach (Match m in matches)
            {
                // Each match has a single capture here, so this inner loop runs once per match.
                foreach (Capture c in m.Captures)
                {
                    if (!allowNonRapidshare)
                    {
                        // Without allowNonRapidshare only links with the connection's prefix or
                        // the rapidsafe host are kept. Any other link is dropped unless it has the
                        // anonymz prefix below.
                        if (c.Value.StartsWith(RapidshareConnection.LinkPrefix) || c.Value.StartsWith("http://www.rapidsafe.net"))
                        {
                            l.Add(new RapidshareLink(c.Value));
                        }
                        if (c.Value.StartsWith("http://anonymz.com?"))
                        {
                            l.Add(new RapidshareLink(c.Value.Replace("http://anonymz.com?", "")));
                        }
                    }
                    else
                    {
                        l.Add(new RapidshareLink(c.Value));
                    }
                }
            }
            return l;
        }

        /// <summary>
        /// Checks the links. Performes the checking thread.
        /// </summary>
        public void PerformChecking()
        {
            // Set before the thread starts, so AddLink calls made right after this return are
            // already rejected.
            _checking = true;
            Thread t = new Thread(PerformCheckingThread);
            t.Start();
        }

        /// <summary>
        /// Performes the checking.
        /// </summary>
        public void PerformCheckingThread()
        {
            _checked = 0;
            // Total is fixed at the start. Checked counts up to it, which lets a caller show
            // progress as Checked/Total.
            _total = _links.Count;
            foreach (KeyValuePair<string, RapidshareLink> link in _links)
            {
                link.Value.Check();
                _checked++;

            }
            // Only reached when every Check returns normally; an exception leaves Checking true
            // and blocks further adds.
            _checking = false;
        }
    }
}
