/*
 * Calls the backend's /identities and /clients endpoints through FENRERENMain.Instance.RestClient
 * and returns the IEnumerator that postMethod or getMethod gives back. SendDeviceProfile stores
 * the returned clientId in UserTrackingManager.Instance.skie_client_id. GetRequestParamsPackage
 * adds that id and the app id to each identity request, so the device call must complete first for
 * identity requests to carry a clientId. Identity calls send either an anonymous GUID kept in the
 * "USER_PROFILE_STORAGE_KEY" cache or a profile package. The identityId returned is cached as
 * "fenreren_id".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FENREREN.Core.Utils;
using FENREREN.Core.Storage;
using FENREREN.Core.Analytics;
using FENREREN.Core.Network;

namespace FENREREN.Core.Tracking
{
    /// <summary>
    /// Registers players and devices with the backend through the rest client. The identity id the
    /// backend returns is cached under "fenreren_id" in the "USER_PROFILE_STORAGE_KEY" file cache.
    /// </summary>
    internal class TrackingController
    {
        #region Rest Access Point
        /// <summary>
        /// This is the key of the id inside the "anonymous" object sent to /identities.
        /// </summary>
        private const string userIdKey = "id";                  //For availability, Don't update
        private const string USER_IDENTITIES = "/identities";
        private const string CLIENTS = "/clients";
        #endregion
        #region Request Paramater Key Name (Don't change since it's rest Endpoints dependency)
        /// <summary>
        /// IDENTITY_ID names the key read from the identities response payload. It is also the key
        /// of the id handed back to the caller.
        /// </summary>
        private const string IDENTITY_ID = "identityId";
        private const string CLIENT_ID = "clientId";
        private const string APP_ID = "appIds";
        #endregion

        /// <summary>
        /// Copy of the last profile passed to SendDeviceProfile. It is taken before the request, so
        /// later changes to the caller's profile do not alter it.
        /// </summary>
        internal DeviceProfile trackDeviceProfile;

        internal TrackingController()
        {
            
        }

        internal void Init(string company, string gameID)
        {
            
        }

        internal IEnumerator TrackAnonymousUserInfo(Network.HttpResultResponse response)
        {
            // Example body: {"anonymous": {"id": "<guid>"}, "clientId": ..., "appIds": [appId]}.
            // GetRequestParamsPackage adds the last two entries when they are available.
            var userPrimeIdRequest = new Dictionary<string, object>();
            
            string uniqAnonymousId = string.Empty;

            //set up a file location for storing fenreren Id
            FileCacheService fcs;
            if (StorageManager.FileCache.ContainsKey("USER_PROFILE_STORAGE_KEY"))
            {
                fcs = StorageManager.GetFileCache("USER_PROFILE_STORAGE_KEY");
            }
            else
            {
                fcs = StorageManager.AddFileCache("USER_PROFILE_STORAGE_KEY");
            }

            // The anonymous id persists in the file cache, so repeated calls send the same GUID
            // until Reset, or Track through Reset, deletes it.
            if (fcs.HasKey("anonymous_id"))
            {
                uniqAnonymousId = fcs.GetString("anonymous_id");
            }
            else
            {
                uniqAnonymousId = CreateUniqAnonymousId();
                fcs.SetString("anonymous_id", uniqAnonymousId);
            }

            Dictionary<string, object> idTypeWithAnonymousId = new Dictionary<string, object>();
            idTypeWithAnonymousId.Add(userIdKey, uniqAnonymousId);
            userPrimeIdRequest.Add("anonymous", idTypeWithAnonymousId);

            return SendIdentitiesHelper(GetRequestParamsPackage(userPrimeIdRequest), response);
        }
        /// <summary>
        /// Removes only the anonymous id and keeps the stored fenreren_id. Does nothing if the cache
        /// was never created.
        /// </summary>
        public void Reset()
        {
            if(StorageManager.FileCache.ContainsKey("USER_PROFILE_STORAGE_KEY"))
            {
                FileCacheService fcs = StorageManager.GetFileCache("USER_PROFILE_STORAGE_KEY");

                if(fcs.HasKey("anonymous_id")){
                    fcs.DeleteKey("anonymous_id");
                }
            }
        }
        
        private string CreateUniqAnonymousId()
        {
            return System.Guid.NewGuid().ToString();
        }

        public IEnumerator Track(UserProfile profile, Network.HttpResultResponse response)
        {
            // Deleting the anonymous id first means a later TrackAnonymousUserInfo call creates
            // and sends a new GUID. The profile's packageInfo map itself receives the clientId and
            // appIds entries, because GetRequestParamsPackage adds to the map it is given.
            Reset();
            return SendIdentitiesHelper(GetRequestParamsPackage(profile.packageInfo), response);
        }

        /// <summary>
        /// On a successful response with an identityId, stores it as fenreren_id and hands it to the
        /// analytics user id. The caller always gets the locally cached id, which comes from an
        /// earlier call if this response carried none.
        /// </summary>
        private IEnumerator SendIdentitiesHelper(Dictionary<string,object> requestParams, Network.HttpResultResponse response){
            return FENRERENMain.Instance.RestClient.postMethod(USER_IDENTITIES, Network.ContentType.APPLICATION_JSON, null, requestParams, (responseHandler) =>
            {
                // Runs on every response and sets the logger level to critical.
                Logger.SetDebugLoggingLevel(Logger.DebugLevel.DEBUG_CRITICAL);

                FileCacheService fcs;
                // The callback gets or creates the cache again because it reads and writes
                // "fenreren_id" there.
                if (StorageManager.FileCache.ContainsKey("USER_PROFILE_STORAGE_KEY"))
                {
                    fcs = StorageManager.GetFileCache("USER_PROFILE_STORAGE_KEY");
                }
                else
                {
                    fcs = StorageManager.AddFileCache("USER_PROFILE_STORAGE_KEY");
                }

                if (responseHandler != null)
                {
                    // An error response leaves the cached id unchanged. The caller still gets the
                    // status and any id cached by an earlier success.
                    if (responseHandler.Exception != null)
                    {
                    }
                    else
                    {
                        ResponseData resData = new ResponseData(responseHandler.Text);
                        //Server Returned FENREREN ID to save locally for tracking purpose
                        if (resData.payload != null && resData.payload.ContainsKey(IDENTITY_ID))
                        {
                            string uniqFenrerenId = (string)resData.payload[IDENTITY_ID];
                            fcs.SetString("fenreren_id", uniqFenrerenId);
                            // The same id becomes the analytics user id, so analytics and tracking
                            // share one identifier.
                            AnalyticsManager.Instance.mCountlyService.SetUserId(uniqFenrerenId);
                        }
                    }
                }
                if (response != null)
                {
                    Dictionary<string, object> customRes = new Dictionary<string, object>();
                    customRes["status"] = responseHandler.Status.ToString();

                    if (fcs.HasKey("fenreren_id"))
                    {
                        customRes[IDENTITY_ID] = fcs.GetString("fenreren_id"); //Always send with the local FENREREN ID
                    }
                    response.Invoke(customRes);
                }
            });
        }

        public IEnumerator SendDeviceProfile(DeviceProfile devProfile, Network.HttpResultResponse response)
        {
            Logger.I("Sending Device Profile...");
            // The clone is taken before posting, while the body sent is the live deviceIdentity
            // map.
            trackDeviceProfile = devProfile.Clone();
            return FENRERENMain.Instance.RestClient.postMethod(CLIENTS, Network.ContentType.APPLICATION_JSON, null, devProfile.deviceIdentity, (responseHandler) =>
           {
               Logger.SetDebugLoggingLevel(Logger.DebugLevel.DEBUG_CRITICAL);
               if (responseHandler != null)
               {
                   if (responseHandler.Exception != null)
                   {
                   }
                   else
                   {
                       ResponseData restResponse = new ResponseData(responseHandler.Text);
                       if (restResponse != null)
                       {
                           // A missing or null clientId only logs an error and keeps any client id
                           // from a previous call. Only a present, non-null value replaces it.
                           if (restResponse.payload != null && restResponse.payload.ContainsKey(CLIENT_ID))
                           {
                               if (restResponse.payload[CLIENT_ID] == null)
                               {
                                   Logger.E("MISSING CLIENT ID");
                               }
                               else
                               {
                                    UserTrackingManager.Instance.skie_client_id = (string)restResponse.payload[CLIENT_ID];
                               }
                           }
                           else
                           {
                               Logger.E("MISSING CLIENT ID");
                           }
                       }
                   }
               }
               else
               {
                   Logger.C("response handler is null");
               }

               if(response != null){
                    Dictionary<string,object> customRes = new Dictionary<string, object>();
                    customRes["status"] = responseHandler.Status.ToString();

                    // The clientId returned comes from the shared field, so it may be an earlier
                    // value if this response carried none.
                    if(UserTrackingManager.Instance.skie_client_id != null){
                        customRes[CLIENT_ID] = UserTrackingManager.Instance.skie_client_id;
                    }

                    response.Invoke(customRes);
                }

           });
        }

        public IEnumerator GetUserProfile(string skieUID, Network.HttpResultResponse response)
        {
            Dictionary<string, System.Object> requestParams = new Dictionary<string, object>();

            // Example: skieUID "abc" requests "/identities/abc" with an empty parameter map, and
            // the payload comes back under "userProfile". On an error response, only "status" is
            // set.
            return FENRERENMain.Instance.RestClient.getMethod("/identities/" + skieUID, Network.ContentType.APPLICATION_JSON, null, requestParams, (responseHandler) =>
            {
                Logger.SetDebugLoggingLevel(Logger.DebugLevel.DEBUG_CRITICAL);
                Dictionary<string, object> customRes = new Dictionary<string, object>();
                if (responseHandler != null)
                {
                    if (responseHandler.Exception != null)
                    {
                        
                    }
                    else
                    {
                        ResponseData restResponse = new ResponseData(responseHandler.Text);
                        customRes["userProfile"] = restResponse.payload;
                    }
                }
                if (response != null)
                {
                    customRes["status"] = responseHandler.Status.ToString();
                    response.Invoke(customRes);
                }
            });
        }

        public IEnumerator GetDeviceProfile(Network.HttpResultResponse response)
        {
            string cId = UserTrackingManager.Instance.skie_client_id;
            Dictionary<string, System.Object> requestParams = new Dictionary<string, object>();

            // With no client id stored, the null concatenates as an empty string and the path
            // becomes "/clients/". The payload comes back under "clients".
            return FENRERENMain.Instance.RestClient.getMethod("/clients/"+cId, Network.ContentType.APPLICATION_JSON, null, requestParams, (responseHandler) =>
           {
               Logger.SetDebugLoggingLevel(Logger.DebugLevel.DEBUG_CRITICAL);
               Dictionary<string, object> customRes = new Dictionary<string, object>();
               if (responseHandler != null)
               {
                   if (responseHandler.Exception != null)
                   {
                        
                   }
                   else
                   {
                       ResponseData restResponse = new ResponseData(responseHandler.Text);
                       customRes["clients"] = restResponse.payload;
                   }
               }
               if (response != null)
               {
                   customRes["status"] = responseHandler.Status.ToString();
                   response.Invoke(customRes);
               }
           });
        }

        /// <summary>
        /// The given map is extended in place and returned; only a null argument gets a new map.
        /// Dictionary.Add throws ArgumentException if the map already holds "clientId" or "appIds".
        /// </summary>
        public Dictionary<string, object> GetRequestParamsPackage(Dictionary<string,object> userProfilePackage){
            if(userProfilePackage == null){
				userProfilePackage = new Dictionary<string, object>();
			}

	        if(UserTrackingManager.Instance.skie_client_id != null){
	            userProfilePackage.Add(CLIENT_ID, UserTrackingManager.Instance.skie_client_id);
	        }
	        else{
	            Logger.E("client id is not available");
	        }

			if (!string.IsNullOrEmpty(FENRERENMain.Settings.AppId))
			{
				// appIds is sent as a one-element string array.
				userProfilePackage.Add(APP_ID, new List<string>() { FENRERENMain.Settings.AppId }.ToArray());
			} else{
				Logger.E("app id is not available");
			}

			return userProfilePackage;
        }
    }
}
