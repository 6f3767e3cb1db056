/*
 * Base for download handlers: a subclass answers Match with an int for a destination and target
 * pair and builds the download in Initialize, while GetWebpage fetches a page as UTF-8 text
 * through the proxy that all matchers share.
 */
using System.Windows.Forms;

namespace Edapi.Downloading
{
	public abstract class TransferMatcher
	{
		private string _name;

		#region Abstract Methods

		public abstract int Match(string destination, string target);
		public abstract AbstractDownload Initialize(string destination, string target);

		#endregion

		#region Constructors

		protected TransferMatcher(string name)
		{
			this.Name = name;
		}

		#endregion

		#region Properties

		public string Name
		{
			get { return _name; }
			set { this._name = value; }
		}

		/// <summary>
		/// Static, so setting Proxy changes the proxy for every matcher's later requests.
		/// </summary>
		private static System.Net.IWebProxy _proxy;
		public static System.Net.IWebProxy Proxy
		{
			get { return _proxy; }
			set { _proxy = value; }
		}

		#endregion

		#region Methods

		public string GetWebpage(string url)
		{
			// Any failure, such as a timeout, a bad URL or an HTTP error, returns an empty string,
			// so callers cannot tell a failure from an empty page.
			try
			{
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				byte[] buffer = new byte[8192];
				System.Net.HttpWebRequest webRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
				// Timeout is in milliseconds: five seconds.
				webRequest.Timeout = 5000;
				webRequest.AllowAutoRedirect = true;
				webRequest.Proxy = Proxy;
				using (System.Net.HttpWebResponse webResponse = (System.Net.HttpWebResponse)webRequest.GetResponse())
				{
					System.IO.Stream stream = webResponse.GetResponseStream();
					// The Decoder keeps a multi-byte character that is split across two reads, so
					// it still decodes whole.
					System.Text.Decoder decoder = System.Text.Encoding.UTF8.GetDecoder();
					// Sized for the most characters one full buffer can yield, so GetChars cannot
					// overflow.
					char[] chars = new char[System.Text.Encoding.UTF8.GetMaxCharCount(buffer.Length)];
					int count;
					do
					{
						// Read returns 0 only at the end of the stream, which ends the loop.
						count = stream.Read(buffer, 0, buffer.Length);
						if (count != 0)
						{
							int charCount = decoder.GetChars(buffer, 0, count, chars, 0);
							builder.Append(chars, 0, charCount);
						}
					} while (count > 0);
					return builder.ToString();
				}
			}
			catch
			{
				//We do not want the program to break if the user is not connected
				return "";
			}
		}

		#endregion
	}
}
