/*
 * Collects login identities into packageInfo, a dictionary keyed by login type (anonymous, custom,
 * facebook, google). Each value is a small dictionary of ids and tokens. The constructor seeds an
 * anonymous entry from the file cache when one is stored, and the Add methods then append one
 * entry per login type. Because Dictionary.Add is used, adding the same login type twice throws
 * ArgumentException, including a Facebook entry added through both overloads.
 */
using System;
using System.Collections.Generic;
using FENREREN.Core.Storage;

namespace FENREREN.Core.Tracking
{
    public class UserProfile
    {
        private const string userIdKey = "id";
        private const string thirdPartyIdKey = "thirdPartyId";
        private const string accessTokenKey = "accessToken";
        private const string refreshTokenKey = "refreshToken"; 

        private const string fbLogin = "facebook";
        private const string gpLogin = "google";
        private const string guestLogin = "anonymous";
        private const string customLogin = "custom";

        private const string customLoginUserId = "userId";
        private const string customDeveloperId = "developerId";
        private const string customLoginInfo = "info";

        private const string fbIdKey = "facebookId";
        private const string googleIdKey = "googleId";

        /// <summary>
        /// Internal, so other classes in the assembly can read the assembled identities.
        /// </summary>
        internal Dictionary<String, object> packageInfo;

        public UserProfile(){
            packageInfo = new Dictionary<String, object>();
            AddAnonyInfo();
        }

        /// <summary>
        /// The constructor always creates packageInfo, so this returns false only if it was later
        /// set to null.
        /// </summary>
        internal bool validate(){
            if(packageInfo == null)
            {
                return false;
            }

            return true;
        }

        private void AddAnonyInfo(){
            // With no cache registered under this key, or no stored id, the profile starts with no
            // entries at all.
            if(StorageManager.FileCache.ContainsKey("USER_PROFILE_STORAGE_KEY"))
            {
                FileCacheService cache = StorageManager.GetFileCache("USER_PROFILE_STORAGE_KEY");

                if(cache.HasKey("anonymous_id"))
                {
                    Dictionary<String, String> infoPack = new Dictionary<String, String>();
                    infoPack.Add(userIdKey, cache.GetString("anonymous_id"));
                    packageInfo.Add(guestLogin, infoPack);
                    // The stored anonymous id is removed from the cache after it is copied, so
                    // later UserProfile instances get no anonymous entry unless it is stored
                    // again.
                    cache.DeleteKey("anonymous_id");
                }
            }
        }

        /// <summary>
        /// Used for logging in as a custom user.
        /// </summary>
        /// <param name="userId">The custom user identifier.</param>
        public void AddCustomInfo(string userId)
        {
            // Only null is rejected; an empty user id is accepted.
            if(userId == null)
            {
                throw new ArgumentException("Missing Parameter(s)");
            }
            
            Dictionary<String, object> infoPack = new Dictionary<String, object>();
            infoPack.Add(customLoginUserId, userId);
            infoPack.Add(customDeveloperId, FENRERENMain.Settings.AppId);
            
            packageInfo.Add(customLogin, infoPack);
        }

        public void AddFacebookInfo(string thirdPartyId){
            if(thirdPartyId == null){
                throw new ArgumentException("Missing Parameter(s)");
            }
            Dictionary<String, String> infoPack = new Dictionary<String, String>();
            infoPack.Add(thirdPartyIdKey, thirdPartyId);

            packageInfo.Add(fbLogin, infoPack);
        }

        /// <summary>
        /// Stores the Facebook id, third-party id and access token; the refresh token in tokens is
        /// not copied.
        /// </summary>
        public void AddFacebookInfo(string userId, string thirdPartyId, OAuthTokens tokens){
            if(userId == null || thirdPartyId == null || tokens == null){
                throw new ArgumentException("Missing Parameter(s)");
            }
            Dictionary<String, String> infoPack = new Dictionary<String, String>();
            infoPack.Add(fbIdKey, userId);
            infoPack.Add(thirdPartyIdKey, thirdPartyId);
            infoPack.Add(accessTokenKey, tokens.accessToken);

            packageInfo.Add(fbLogin, infoPack);
        }

        public void AddGooglePlusInfo(string userId, OAuthTokens tokens){
            if(userId == null){
                throw new ArgumentException("Missing Parameter(s)");
            }
            Dictionary<String, String> infoPack = new Dictionary<String, String>();
            infoPack.Add(googleIdKey, userId);
            // Tokens are optional here: without them the entry holds only the Google id.
            if(tokens != null)
            {
                infoPack.Add(accessTokenKey, tokens.accessToken);
                infoPack.Add(refreshTokenKey, tokens.refreshToken);
            }
            packageInfo.Add(gpLogin, infoPack);
        }

    }
}
