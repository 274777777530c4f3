/*
 * Builds a TStoreClient around the current Android activity, read from
 * UnityPlayer.currentActivity, after attaching the calling thread to the JVM so the JNI calls can
 * run; it logs an error and returns null when no activity is obtained.
 */
using Dalvevio.Core.Unity.Interfaces;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Client.ExternalServices.TStore {

    public class TStoreClientFactory
    {
        public ITstoreClient Initialize(ITstoreCallbackReceiver tStoreCallbackReceiver, string tStoreAppId)
        {
            AndroidJNI.AttachCurrentThread();

            AndroidJavaClass jClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jClass != null)
            {
                AndroidJavaObject activity = jClass.GetStatic<AndroidJavaObject>("currentActivity");
                if (activity != null)
                {
                    Logger.Info("TStoreClientFactory.Initialize(): AndroidPlugin created");
                    // The activity itself is the plugin object that later receives CommandRequest
                    // and PaymentRequest calls.
                    return new TStoreClient(activity, tStoreCallbackReceiver, tStoreAppId);
                }
                else
                {
                    Logger.Error("TStoreClientFactory.Initialize(): Error getting UnityPlayer.currentActivity");
                    return null;
                }
            }
            
            return null;
        }
    }
}
