using System;
using System.Collections;
using System.Diagnostics;

namespace RSDownloader2.Controls
{

    public class DownloadListViewItemComparer : IComparer
    {
        /// <summary>
        /// Compares two object with each other
        /// </summary>
        /// <param name="x">First object</param>
        /// <param name="y">Second object</param>
        /// <returns>A negative value if x is smaller than y, a positive value if x is bigger than y and 0 if they are the same</returns>
        public int Compare(object x, object y)
        {
            try
            {
                // Ordering is delegated to the downloads' own CompareTo. A cast or compare failure
                // is logged and treated as equal, so sorting continues.
                return ((DownloadListViewItem)x).Download.CompareTo(((DownloadListViewItem)y).Download);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error sorting DownloadListViewItems.@" + e.ToString());
                return 0;
            }
        }
    }

}
