/*
 * Windows standalone provider that calls into the native FacebookForms.dll through P/Invoke
 * instead of using a facade. Init only checks that the DLL exists where it is expected. Login
 * shows the native dialog, reads the token back and returns an already settled promise. Logout
 * passes the token kept from the last Login to the DLL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Dalvevio.Core.Compatibility.Promises;
using UnityEngine;

namespace Dalvevio.Unity.Facebook.Core
{
    public sealed class WindowsFacebookProvider : IFacebookProvider
    {
        private const string FACEBOOK_DLL = "FacebookForms.dll";

        private readonly string mAppId;
        private readonly string mRequiredPermissions;
        /// <summary>
        /// Overwritten by each Login, whether empty or not, and the only value Logout passes to the
        /// native call.
        /// </summary>
        private string mAuthToken;
        
        [DllImport(FACEBOOK_DLL)]
        private static extern void ShowLoginDialog(string appId, string extendedPermissions);

        [DllImport(FACEBOOK_DLL)]
        private static extern string GetAuthToken();

        /// <summary>
        /// EntryPoint lets the native Logout share its name with the public Logout method, which
        /// overloads it by parameter list.
        /// </summary>
        [DllImport(FACEBOOK_DLL, EntryPoint = "Logout")]
        private static extern void Logout(string accessToken);

        public WindowsFacebookProvider(string appId, params string[] requiredPermissions)
        {
            mRequiredPermissions = string.Join(",", requiredPermissions);
            mAppId = appId;
        }
        
        public IEnumerable<RuntimePlatform> SupportedPlatforms
        {
            get { yield return RuntimePlatform.WindowsPlayer; }
        }

        public void Init()
        {
            // Searches two directories above the folder holding this assembly: for
            // Game/Game_Data/Managed/Core.dll that is Game, beside the executable.
            var nearbyFiles = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.Parent.Parent.GetFiles(FACEBOOK_DLL);

            if (!nearbyFiles.Any())
            {
                throw new DllNotFoundException(string.Format("{0} was not found! Make sure this dll is located next to the game executable.", FACEBOOK_DLL));
            }
        }

        public IPromise<string> Login()
        {
            var promise = new Promise<string>();

            // GetAuthToken is read right after the dialog call, so the promise is settled before
            // Login returns; a null or empty token counts as the user cancelling.
            ShowLoginDialog(mAppId, mRequiredPermissions);
            mAuthToken = GetAuthToken();

            if (string.IsNullOrEmpty(mAuthToken))
            {
                promise.Set(new FacebookException(FacebookErrorCode.UserCancelled, "User cancelled login dialog."));
            }
            else
            {
                promise.Set(mAuthToken);
            }

            return promise;
        }

        public void Logout()
        {
            Logout(mAuthToken);
        }
    }
}
