/*
 * Chooses and builds a download for a destination and target by asking each registered matcher for
 * a score and letting the highest scorer initialize the transfer. One shared factory is created on
 * first access with the HTTP matcher already in Matchers, and callers can add more matchers before
 * calling MakeTransfer.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Edapi.Downloading
{
    public class TransferFactory
    {
        private static TransferFactory _instance;
        private List<TransferMatcher> _matchers;

        protected TransferFactory()
        {
            Matchers = new List<TransferMatcher>();
            Matchers.Add(new HttpDownloadMatcher());
        }

        public static TransferFactory Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TransferFactory();
                }
                return _instance;
            }
        }

        public List<TransferMatcher> Matchers
        {
            get
            {
                return _matchers;
            }
            set
            {
                _matchers = value;
            }
        }

        public AbstractDownload MakeTransfer(string destination, string target)
        {
            TransferMatcher matcher = null;
            // Because the bar starts at zero, a matcher must score above zero to be chosen, and if
            // none does the method returns null.
            int highest = 0;
            foreach (TransferMatcher tm in Matchers)
            {
                // The strict comparison keeps the earlier matcher on a tie, so scores 3 and 3
                // select the first one listed.
                if (tm.Match(destination, target) > highest)
                {
                    highest = tm.Match(destination, target);
                    matcher = tm;
                }
            }
            if (matcher != null)
            {
                Trace.WriteLine("Attempting to initialize using '" + matcher.Name + "'");
                return matcher.Initialize(destination, target);
            }
            return null;
        }
    }
}
