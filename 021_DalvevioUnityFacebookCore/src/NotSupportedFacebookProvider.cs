/*
 * Provider that claims no platforms. Init and Logout do nothing, and Login returns a promise
 * already failed with NotSupportedException, so callers get an error result instead of a thrown
 * exception.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using UnityEngine;

namespace Dalvevio.Unity.Facebook.Core
{
    public sealed class NotSupportedFacebookProvider : IFacebookProvider
    {
        public IEnumerable<RuntimePlatform> SupportedPlatforms
        {
            get
            {
                // The sequence is empty, so registering this provider adds no entries to the
                // factory.
                yield break;
            }
        }

        public void Init()
        {}

        public IPromise<string> Login()
        {
            var promise = new Promise<string>();
            promise.Set(new NotSupportedException("Facebook login is not supported on this platform."));
            return promise;
        }

        public void Logout()
        {}
    }
}
