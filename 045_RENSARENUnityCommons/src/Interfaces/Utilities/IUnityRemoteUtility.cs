/*
 * Posts raw bytes to a URL and returns a promise of the REST response.
 */
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Core.Compability.Interfaces.Communication;

namespace RENSAREN.UnityCommons.Interfaces.Utilities
{
    public interface IUnityRemoteUtility
    {
        IPromise<RestResponse> PostData(string url, byte[] message);
    }
}
