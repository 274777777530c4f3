/*
 * Adapts AFacebookMacFacade to IFacebookProvider for the OSX standalone player. Init forwards the
 * stored app id to the facade. Login hands the stored permissions and the relogin flag straight to
 * the facade and returns its promise. Logout only sets that flag, so the next Login asks the
 * facade to force a new login.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using UnityEngine;

namespace Dalvevio.Unity.Facebook.Core
{
    public class FacebookMacProvider : IFacebookProvider
    {
        private readonly string mAppId;
        private readonly AFacebookMacFacade mFacade;
        private readonly string[] mRequiredPermissions;
        private bool mShouldForceRelogin;

        public FacebookMacProvider(AFacebookMacFacade facade, string appId, params string[] requiredPermissions)
        {
            mRequiredPermissions = requiredPermissions;
            mFacade = facade;
            mAppId = appId;
        }

        public void Init()
        {
            // Throws when the provider was built with a null facade, for example when
            // FacebookFacadeProvider found no AFacebookMacFacade in the scene.
            if (mFacade == null)
            {
                throw new ArgumentNullException(string.Format("{0} MonoBehaviour was not found", typeof(AFacebookMacFacade)));
            }

            mFacade.Init(mAppId);
        }

        public IPromise<string> Login()
        {
            return mFacade.Login(mRequiredPermissions, mShouldForceRelogin);
        }

        public void Logout()
        {
            mShouldForceRelogin = true;
        }

        public IEnumerable<RuntimePlatform> SupportedPlatforms
        {
            get
            {
                yield return RuntimePlatform.OSXPlayer;
            }
        }
    }
}
