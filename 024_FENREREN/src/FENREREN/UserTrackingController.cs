/*
 * Holds the bridge given at construction and a DeviceProfile that only this assembly can set.
 */
using FENREREN.Core.Tracking;

namespace FENREREN {
	public class UserTrackingController : IUserTrackingController {

		#region IUserTrackingController implementation

		public UnityBridgePlugin bridgeObj;
		
		public UserTrackingController(UnityBridgePlugin bridge)
		{
			bridgeObj = bridge;
		}
	
		public DeviceProfile DeviceProfile {get; internal set;}
		#endregion
	}
}
