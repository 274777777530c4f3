/*
 * Exposes the two Facebook facade components on one GameObject; each property looks its component
 * up with GetComponent on every read and yields null when the object lacks that component.
 */
using Dalvevio.Unity.Facebook.Core;
using UnityEngine;

namespace RENSAREN.Client {

    public class FacebookFacadeProvider : IFacebookFacadeProvider
    {
        private readonly GameObject mContainedObject;

        public FacebookFacadeProvider(GameObject containedObject)
        {
            mContainedObject = containedObject;
        }

        public AFacebookMacFacade MacFacade
        {
            get { return mContainedObject.GetComponent<AFacebookMacFacade>(); }
        }

        public AFacebookSdkFacade FacebookSdkFacade
        {
            get { return mContainedObject.GetComponent<AFacebookSdkFacade>(); }
        }
    }
}
