using System;
namespace Edapi.Downloading
{
	public class HttpDownloadMatcher : TransferMatcher
	{
		public HttpDownloadMatcher()
			: base("Basic HTTP downloader with resume support.")
		{

		}

		/// <summary>
		/// Tries to match the given destination and target and returns
		/// a int value according to the success.
		/// 0 = MEH Match
		/// 100 = TOTAL MATCH!
		/// </summary>
		/// <param name="destination"></param>
		/// <param name="target"></param>
		/// <returns></returns>
		public override int Match(string destination, string target)
		{
			if (target.ToLower().StartsWith("http://"))
			{
				// The score is fixed below 100, leaving room for a matcher that is more specific.
				return 80;
			}
			return 0;
		}

		/// <summary>
		/// Initializes the Downloadable and returns it, according
		/// to the destination/target pairs.
		/// </summary>
		/// <returns></returns>
		public override AbstractDownload Initialize(string destination, string target)
		{
			return new HttpResumeableDownload(target, destination);
		}
	}
}
