/*
 * Builds the device identity as a string-keyed map of model, operating system, IP address and a
 * nested deviceIds map, which platform subclasses extend. The constructor reads these base values.
 * It also takes a notificationId from the "FENREREN_PushNotifications" file cache when that cache
 * is registered in StorageManager. Clone deep-copies nested maps, and IsTheSameAs compares two
 * profiles by structure.
 */
using System.Collections.Generic;
using FENREREN.Core.Utils;
using FENREREN.Core.Storage;

namespace FENREREN.Core.Tracking
{
    public class DeviceProfile
    {
        public const string IDKEY_MODEL = "model";
        public const string IDKEY_IPADDRESS = "ipAddress";
        public const string IDKEY_OS = "os";
        public const string IDKEY_DEVICEIDS = "deviceIds";

        /// <summary>
        /// Only values whose type is exactly Dictionary&lt;string, object&gt; are treated as nested
        /// maps by Clone and by the comparison.
        /// </summary>
        public Dictionary<string, object> deviceIdentity;

        public DeviceProfile()
        {
            deviceIdentity = new Dictionary<string, object>();
            SetDeviceBaseIdentity();
        }

        internal DeviceProfile Clone()
        {
            // The new profile's constructor reads the device values again, but its map is replaced
            // straight away by an empty one filled from this profile. The copy therefore holds
            // this profile's values. The result is a plain DeviceProfile even when this is a
            // subclass.
            DeviceProfile newProfile = new DeviceProfile();
            newProfile.deviceIdentity = new Dictionary<string, object>();
            CloneDeviceIdentity(this.deviceIdentity, newProfile.deviceIdentity);
            return newProfile;
        }

        private void CloneDeviceIdentity(Dictionary<string, object> original, Dictionary<string, object> clone)
        {
            if (original != null && clone != null)
            {
                foreach (string key in original.Keys)
                {
                    // Because the type test is exact, only Dictionary<string, object> values get a
                    // fresh copy. Every other value, including other collection types, is shared
                    // by reference.
                    if (original[key] != null && original[key].GetType() == typeof(Dictionary<string, object>))
                    {
                        clone.Add(key, new Dictionary<string, object>());
                        CloneDeviceIdentity(original[key] as Dictionary<string, object>, clone[key] as Dictionary<string, object>);
                    }
                    else
                    {
                        clone.Add(key, original[key]);
                    }
                }
            }
            else
            {
                Logger.C("Device Profile Backup fails");
            }
        }
        
        /// <summary>
        /// Determine whether the DeviceIdentity is the same as others.
        /// </summary>
        /// <param name="profile"></param>
        /// <returns></returns>
        internal bool IsTheSameAs(DeviceProfile profile)
        {
            return  IsDictionaryTheSame(this.deviceIdentity, profile.deviceIdentity);
        }

        private bool IsDictionaryTheSame(Dictionary<string, object> dict1, Dictionary<string, object> dict2)
        {
            if(dict1 == null){
                if(dict2 != null){
                    return false;
                }
            } else if(dict2 == null){
                return false;
            }

            // Equal key counts plus every key of dict1 being present in dict2 means the two key
            // sets match.
            if (dict1.Keys.Count == dict2.Keys.Count)
            {
                foreach (string key in dict1.Keys)
                {
                    if (!dict2.ContainsKey(key))
                    {
                        return false;
                    }
                    if (dict1[key] == null || dict2[key] == null)
                    {
                        if (dict1[key] != dict2[key])
                        {
                            return false;
                        }
                    }
                    else if (dict1[key].GetType() == typeof(Dictionary<string, object>))
                    {
                        // If dict2's value is not a dictionary, the as-cast yields null, and the
                        // recursive call returns false at its null check.
                        if (!IsDictionaryTheSame(dict1[key] as Dictionary<string, object>, dict2[key] as Dictionary<string, object>))
                        {
                            return false;
                        }
                    }
                    else if (dict1[key].ToString() != dict2[key].ToString())
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set base device identity
        /// </summary>
        private void SetDeviceBaseIdentity()
        {
            string deviceMoudle = UnityEngine.SystemInfo.deviceModel;
            string operatingSystem = UnityEngine.SystemInfo.operatingSystem;
            string ipAddress = UnityEngine.Network.player.ipAddress;
            Dictionary<string, object> deviceIds = new Dictionary<string, object>();
            // The cache is read only if it is already registered. The notificationId is included
            // only when the cache was loaded or added before this profile is built; otherwise
            // deviceIds stays empty.
            if (StorageManager.FileCache.ContainsKey("FENREREN_PushNotifications"))
            {
                FileCacheService fcs = StorageManager.GetFileCache("FENREREN_PushNotifications");

                if (fcs.HasKey("notificationId")){
                    deviceIds.Add("notificationId", fcs.GetString("notificationId"));
                }
            }

            deviceIdentity.Add(IDKEY_MODEL, deviceMoudle);
            deviceIdentity.Add(IDKEY_OS, operatingSystem);
            deviceIdentity.Add(IDKEY_IPADDRESS, ipAddress);
            deviceIdentity.Add(IDKEY_DEVICEIDS, deviceIds);
        }
    }
}
