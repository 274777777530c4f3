/*
 * Abstract MonoBehaviour for Mac standalone login. It takes an app id in Init, and its Login
 * returns the string promise that FacebookMacProvider passes on as its own result.
 */
using Dalvevio.Core.Compatibility.Promises;
using UnityEngine;

namespace Dalvevio.Unity.Facebook.Core
{
    public abstract class AFacebookMacFacade : MonoBehaviour
    {
        public abstract void Init(string appId);

        public abstract IPromise<string> Login(string[] permissions, bool forceRelogin);
    }
}
