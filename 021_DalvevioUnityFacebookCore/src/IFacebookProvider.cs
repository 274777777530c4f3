/*
 * Contract for a platform's login backend: Init is called before use, Login yields the access
 * token string, and SupportedPlatforms drives registration in the factory.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using UnityEngine;

namespace Dalvevio.Unity.Facebook.Core
{
    public interface IFacebookProvider
    {
        void Init();

        IPromise<string> Login();

        void Logout();

        IEnumerable<RuntimePlatform> SupportedPlatforms { get; }
    }
}
