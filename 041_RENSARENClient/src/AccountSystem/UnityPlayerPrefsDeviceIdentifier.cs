/*
 * Identifies the device to the account system by the platform name given at construction, Unity's
 * unique device identifier, and a device token read from player preferences.
 */
using Dalvevio.AccountSystem.Client;
using UnityEngine;
using System;

namespace RENSAREN.Client.AccountSystem {

    public sealed class UnityPlayerPrefsDeviceIdentifier : IDeviceIdentifier {
        private const string DEVICE_TOKEN_KEY = "AccountSystemDeviceToken";

        private readonly string mPlatform;

        public UnityPlayerPrefsDeviceIdentifier(string platform) {
            mPlatform = platform;
        }

        public string Platform {
            get { return mPlatform; }
        }

        public string DeviceId {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }

        /// <summary>
        /// Returns the token stored under the preferences key when one exists, and otherwise the
        /// fixed value 'MobileLogin'. No code in this class ever writes that key.
        /// </summary>
        public string DeviceToken {
            get { return IsDeviceTokenSet()
                ? GetDeviceToken()
                : "MobileLogin"; }
        }

        [Obsolete("Device token, as in aditional random identifier to be linked with the deviceId, is no longer required. Remains here for legacy users")]
        private static string GetDeviceToken() {
            return PlayerPrefs.GetString(DEVICE_TOKEN_KEY);
        }

        [Obsolete("Device token, as in aditional random identifier to be linked with the deviceId, is no longer required. Remains here for legacy users")]
        private static bool IsDeviceTokenSet() {
            return PlayerPrefs.HasKey(DEVICE_TOKEN_KEY);
        }
    }
}
