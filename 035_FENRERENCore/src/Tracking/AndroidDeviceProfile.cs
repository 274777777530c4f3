/*
 * Adds Android identity data to the base device profile. The given user agent goes in at top
 * level, and SystemInfo.deviceUniqueIdentifier goes under "imei" inside the deviceIds map.
 */
using System.Collections.Generic;
using FENREREN.Core;
using FENREREN.Core.Utils;
using UnityEngine;

namespace FENREREN.Core.Tracking
{
    public class AndroidDeviceProfile : DeviceProfile
    {
        public AndroidDeviceProfile()
        {

        }

        /// <summary>
        /// Returns false without changes on a null user agent. Both keys are added with
        /// Dictionary.Add, so a second call on the same profile throws ArgumentException.
        /// </summary>
        public bool SetAndroidDeviceInfo(string userAgent)
		{
			if (userAgent == null)
			{
				return false;
			}
			deviceIdentity.Add("userAgent", userAgent);
			Logger.I("userAgent: " + userAgent);

            Dictionary<string, object> deviceIds;   
            if (deviceIdentity.ContainsKey(IDKEY_DEVICEIDS))
            {
                deviceIds = deviceIdentity[IDKEY_DEVICEIDS] as Dictionary<string, object>;
                deviceIds.Add("imei", SystemInfo.deviceUniqueIdentifier);
            }
            else
            {
                deviceIds = new Dictionary<string, object>();

                deviceIds.Add("imei", SystemInfo.deviceUniqueIdentifier);

                deviceIdentity.Add(IDKEY_DEVICEIDS, deviceIds);
            }

            return true;
        }
    }
}
