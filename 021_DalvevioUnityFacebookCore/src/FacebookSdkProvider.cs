/*
 * Turns the callback-based AFacebookSdkFacade into promise-returning IFacebookProvider calls for
 * mobile, web player and editor platforms. Init passes OnInitialized to the facade, and that
 * callback completes the mInitialized source. Login chains onto that promise, so a Login made
 * before the SDK reports initialisation waits for it. After that, StartLogin either returns the
 * current access token or starts a facade login, whose callback HandleLoginResult settles the
 * pending promise.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.NewPromises;
using Dalvevio.Core.Compatibility.Promises;
using UnityEngine;
using ILogger = Dalvevio.Core.Compatibility.Diagnostic.ILogger;

namespace Dalvevio.Unity.Facebook.Core
{
    public sealed class FacebookSdkProvider : IFacebookProvider
    {
        /// <summary>
        /// Completed at most once, by OnInitialized; every Login is chained onto its promise.
        /// </summary>
        private readonly PromiseCompletionSource mInitialized;
        private readonly string[] mRequiredPermissions;
        private readonly AFacebookSdkFacade mSdkFacade;
        private readonly ILogger mLogger;

        public IEnumerable<RuntimePlatform> SupportedPlatforms
        {
            get
            {
                yield return RuntimePlatform.Android;
                yield return RuntimePlatform.IPhonePlayer;
                yield return RuntimePlatform.WindowsWebPlayer;
                yield return RuntimePlatform.OSXWebPlayer;
                yield return RuntimePlatform.OSXEditor;
                yield return RuntimePlatform.WindowsEditor;
            }
        }

        public FacebookSdkProvider(ILogger logger, AFacebookSdkFacade sdkFacade, params string[] requiredPermissions)
        {
            mLogger = logger;
            mInitialized = PromiseFactory.Current.CreateSource();
            mSdkFacade = sdkFacade;
            mRequiredPermissions = requiredPermissions;
        }

        private void OnInitialized()
        {
            // A repeated callback is logged and ignored rather than setting the already completed
            // source a second time.
            if (mInitialized.Promise.IsCompleted)
            {
                mLogger.Warning("Facebook OnInitialized callback was called multiple times.");
                return;
            }

            mInitialized.SetSuccessful();
        }

        public void Init()
        {
            if (mSdkFacade == null)
            {
                throw new ArgumentNullException(string.Format("{0} MonoBehaviour was not found", typeof(AFacebookSdkFacade)));
            }

            mSdkFacade.Init(OnInitialized);
        }

        // Since the Facebook SDK has a callback style login flow, we need to implement our own promise-friendly flow instead of passing down the use of Promises.
        public IPromise<string> Login()
        {
            // Transform hands StartLogin a string completion source after mInitialized completes.
            // ToLegacy adapts the result to the IPromise<string> type the interface declares.
            return
                mInitialized.Promise
                    .Transform<string>(StartLogin)
                    .ToLegacy();
        }

        private void StartLogin(PromiseCompletionSource<string> pcs)
        {
            // An existing session skips the login call: the current token settles the promise at
            // once.
            if (mSdkFacade.IsLoggedIn)
            {
                pcs.SetResult(mSdkFacade.AccessToken);
                return;
            }

            // Permissions are sent comma-joined, so {"email", "public_profile"} becomes
            // "email,public_profile". The lambda captures pcs so the callback settles this
            // particular login's promise.
            mSdkFacade.Login(string.Join(",", mRequiredPermissions), x => HandleLoginResult(x, pcs));
        }
        
        private void HandleLoginResult(Exception x, PromiseCompletionSource<string> pcs)
        {
            // A facade error is passed through unchanged. No error combined with a null or empty
            // token is treated as the user cancelling and reported with
            // FacebookErrorCode.UserCancelled.
            if (x == null)
            {
                var token = mSdkFacade.AccessToken;
                if (string.IsNullOrEmpty(token))
                {
                    pcs.SetException(new FacebookException(FacebookErrorCode.UserCancelled, "User cancelled"));
                    return;
                }

                pcs.SetResult(token);
            }
            else
            {
                pcs.SetException(x);
            }
        }

        /// <summary>
        /// mInitialized is not reset, so a later Login does not wait for a second initialisation.
        /// </summary>
        public void Logout()
        {
            mSdkFacade.Logout();
        }

        private sealed class LoginFlow
        {
            private readonly AFacebookSdkFacade mSdkFacade;
            private readonly Dalvevio.Core.Compatibility.Promises.Promise<string> mTokenPromise;

            public LoginFlow(AFacebookSdkFacade sdkFacade, Dalvevio.Core.Compatibility.Promises.Promise<string> tokenPromise)
            {
                mSdkFacade = sdkFacade;
                mTokenPromise = tokenPromise;
            }

            public IPromise<string> Start(params string[] requiredPermissions)
            {
                mSdkFacade.Login(string.Join(",",requiredPermissions), OnLoginFinished);
                return mTokenPromise;
            }

            private void OnLoginFinished(Exception error)
            {
                if (error != null)
                {
                    mTokenPromise.Set(error);
                    return;
                }

                if (mSdkFacade.IsLoggedIn)
                {
                    mTokenPromise.Set(mSdkFacade.AccessToken);
                }
                else
                {
                    mTokenPromise.Set(new FacebookException(FacebookErrorCode.UserCancelled, "Login cancelled by player!"));
                }
            }
        }
    }
}
