/*
 * Posts a prepared REST request and returns a promise of the response rather than the response
 * itself.
 */
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Core.Compability.Interfaces.Communication;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.Utilities
{
    public interface IUnityJsonRestCommuncationUtility
    {
        IPromise<RestResponse> PostData(RestRequest request);
    }
}
