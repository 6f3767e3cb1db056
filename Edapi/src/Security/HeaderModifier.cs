using System.Net;
using Edapi.Credentials;
namespace Edapi.Security
{
	/// <summary>
	/// Modifies the request headers.
	/// </summary>
	public class HeaderModifier : AbstractRequestModifier
	{
		/// <summary>
		/// One collection instance is handed to every request this modifier touches, so all of them
		/// share the same header set.
		/// </summary>
		private WebHeaderCollection _headers = new WebHeaderCollection();

		public HeaderModifier()
		{
		}

		/// <summary>
		/// Gets/Sets the headers to use.
		/// </summary>
		public WebHeaderCollection Headers
		{
			get
			{
				return _headers;
			}
			set
			{
				_headers = value;
			}
		}

		public override void ModifyRequest(WebRequest webRequest)
		{
			// Replaces the request's whole header collection rather than merging into it.
			webRequest.Headers = _headers;
		}
	}
}
