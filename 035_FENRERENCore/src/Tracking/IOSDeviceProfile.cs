/*
 * Adds iOS identity data to the base profile. idfa and idfv go into the nested deviceIds map. The
 * user agent and limitAdTracking, the negation of iPhone.advertisingTrackingEnabled, go in at top
 * level.
 */
using System.Collections.Generic;
using FENREREN.Core.Utils;
using UnityEngine;

namespace FENREREN.Core.Tracking
{
    public class IOSDeviceProfile : DeviceProfile
    {
        private const string IDFA = "idfa";
        private const string IDFV = "idfv";
        private const string limitAdTracking = "limitAdTracking";

        public IOSDeviceProfile()
        {

        }

        public bool SetiOSDeviceInfo(string idfa, string idfv, string userAgent)
        {
            // Returns false only when all three values are null; if any one is set, the others are
            // stored as null entries. Every key is added with Dictionary.Add, so a second call on
            // the same profile throws ArgumentException.
            if (idfa == null && idfv == null && userAgent == null)
            { //all are null
                return false;
            }

            Logger.I("idfa: " + idfa);
            Logger.I("idfv: " + idfv);
            Logger.I("userAgent: " + userAgent);

            Dictionary<string, object> deviceIds;   
            if (deviceIdentity.ContainsKey(IDKEY_DEVICEIDS))
            {
                deviceIds = deviceIdentity[IDKEY_DEVICEIDS] as Dictionary<string, object>;
                deviceIds.Add(IDFA, idfa);
                deviceIds.Add(IDFV, idfv);
            }
            else
            {
                deviceIds = new Dictionary<string, object>();
                deviceIds.Add(IDFA, idfa);
                deviceIds.Add(IDFV, idfv);

                deviceIdentity.Add(IDKEY_DEVICEIDS, deviceIds);
            }
            deviceIdentity.Add("userAgent", userAgent);
            deviceIdentity.Add(limitAdTracking,!iPhone.advertisingTrackingEnabled);

            return true;
        }
    }
}
