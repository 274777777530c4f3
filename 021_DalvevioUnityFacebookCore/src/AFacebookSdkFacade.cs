/*
 * Abstract MonoBehaviour around the callback-style SDK. Init and Login report completion through
 * callbacks, and FacebookSdkProvider reads IsLoggedIn, AccessToken and AppId afterwards to settle
 * its promises.
 */
using System;
using UnityEngine;

namespace Dalvevio.Unity.Facebook.Core
{
    public abstract class AFacebookSdkFacade : MonoBehaviour
    {
        public abstract void Init(Action onInitialized);

        public abstract bool IsLoggedIn { get; }

        public abstract string AccessToken { get; }

        public abstract string AppId { get; }

        public abstract void Login(string requestedPermissions, Action<Exception> onLoginFinished);

        public abstract void Logout();
    }
}
