/*
 * Turns a RestRequest into a RestResponse and returns that response directly from the call.
 */
namespace RENSAREN.Core.Compability.Interfaces.Communication
{
	public interface IRestClient
	{
	    RestResponse GetResponse(RestRequest request);
	}
}
