using System;
using RENSAREN.Client.Interfaces.AccountSystem;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.Client.AccountSystem.SingleSignOn
{
    /// <summary>
    /// This class serves as a wrapper around the 
    /// caller/callback SSO object.  This wrapper
    /// will allow the interchange of different
    /// protocols to log in without the Master
    /// Client needing to know about those
    /// protocols.
    /// </summary>
    [IgnoreForCoverage]
    public class SingleSignOnProxy : ISingleSignOnProxy
    {
        public IPromise<ExternalLoginParameters> GetExternalLoginParameters()
        {
            // A temporary GameObject hosts the component, since a MonoBehaviour cannot exist
            // without one.
            var go = new GameObject("SSOArgumentScraper");
            var query = go.AddComponent<SingleSignOnWebRequestQueryArguments>();
            var args = query.RetrieveSingleSignOnParamters();

            // The object is destroyed only on success, so a failed retrieval leaves it in the
            // scene.
            args.Then(a => UnityEngine.Object.DestroyImmediate(go));

            return args;
        }
    }
}
