/*
 * Finds the two facade MonoBehaviours once, at construction, and exposes them to
 * FacebookProviderFactory.CreateDefaultProvider. A property is null when no active object of that
 * type existed at that moment; the providers check for this in their Init.
 */
using UnityEngine;

namespace Dalvevio.Unity.Facebook.Core
{
    public interface IFacebookFacadeProvider
    {
        AFacebookMacFacade MacFacade { get; }

        AFacebookSdkFacade FacebookSdkFacade { get; }
    }

    public sealed class FacebookFacadeProvider : IFacebookFacadeProvider
    {
        /// <summary>
        /// The lookup is not repeated, so construct this after the facade objects exist; facades
        /// created later are never picked up.
        /// </summary>
        public FacebookFacadeProvider()
        {
            MacFacade = Object.FindObjectOfType<AFacebookMacFacade>();
            FacebookSdkFacade = Object.FindObjectOfType<AFacebookSdkFacade>();
        }

        public AFacebookMacFacade MacFacade { get; private set; }

        public AFacebookSdkFacade FacebookSdkFacade { get; private set; }
    }
}
