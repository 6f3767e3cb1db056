using System.Net;
namespace Edapi.Credentials {
	/// <summary>
	/// This class can modify the given request object that will used
	/// to request the downloadable file..
	/// </summary>
	public abstract class AbstractRequestModifier {
		/// <summary>
		/// Given the WebRequest this method has to modify it.
		/// </summary>
		/// <param name="request"></param>
		public abstract void ModifyRequest(WebRequest request);
	}
}
