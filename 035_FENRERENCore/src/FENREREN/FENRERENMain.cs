using System;
using UnityEngine;
using FENREREN.Core.Network;
using FENREREN.Core.Tracking;
using FENREREN.PushNotifications;

namespace FENREREN
{
    /// <summary>
    /// The SDK's object in the scene: runs the core's web coroutines and holds its settings, its
    /// controllers and the rest client that talks to the settings' server.
    /// </summary>
    public class FENRERENMain : MonoBehaviour
    {
        private static FENRERENMain sInstance;
        private RestClient mRestClient;

        public static FENRERENSettings Settings;
        public static IUserTrackingController UTController;
        public static IRemoteNotificationsController RNController;

        public event EventHandler OnInitProfile;

        /// <summary>
        /// Created on first use on a game object of its own that survives scene loads.
        /// </summary>
        public static FENRERENMain Instance
        {
            get
            {
                if (sInstance == null)
                {
                    GameObject mainObject = new GameObject("FENRERENMain");
                    DontDestroyOnLoad(mainObject);
                    sInstance = mainObject.AddComponent<FENRERENMain>();
                }
                return sInstance;
            }
        }

        internal RestClient RestClient
        {
            get { return mRestClient ?? (mRestClient = new RestClient((Settings ?? FENRERENSettings.Instance).ServerUrl)); }
        }
    }
}
