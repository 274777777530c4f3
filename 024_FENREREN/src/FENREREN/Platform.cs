/*
 * Sets up the Android native bridge once and wires it into the SDK. Init creates a persistent
 * GameObject carrying UnityBridgeAndroidPlugin and builds the device profile from the bridge's
 * user agent. It then hands the bridge to the tracking and notification controllers, FENRERENMain
 * and FENRERENBridge, and routes native push callbacks to PushNotificationsManager. All of this
 * state lives in static fields. Later OnInitProfile events refresh only the device identity.
 */
using UnityEngine;
using FENREREN.Core.Tracking;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System;

namespace FENREREN
{
	public class Platform
	{
		/// <summary>
		/// InitiOSPushHandler adds its component to this object, so InitBridge has to have run
		/// before it.
		/// </summary>
		static GameObject bridgeObject;
		private const string OS_MACOSX = "Mac OS X";
		private static PNDelegate pnDelegate;
		public static UnityBridgeAndroidPlugin bridge;
		public static PushHandler ph;
		/// <summary>
		/// Set at the end of Init; a second call only logs, so the push callback is never
		/// subscribed twice.
		/// </summary>
		private static bool hasInitialized = false;

		public static UserTrackingController utController;
		public static RemoteNotificationController rnController;

		private class PNDelegate
		{
			public void PNCallbackReceived (string message)
			{
				UnityEngine.Debug.Log ("Platform PNCallbackReceived");
				FENREREN.PushNotifications.PushNotificationsManager.Instance.PNCallbackReceivedInvoker (this, message);
			}
		}
	public static void Init ()
		{
			if (hasInitialized == false) {
				// InitBridge has to come before InitDeviceProfile, which asks the bridge for the
				// user agent. The controllers also capture the bridge reference at this point.
				InitBridge ();
				InitDeviceProfile ();
				UnityEngine.Debug.Log ("Platform Init");

				FENRERENMain.Settings = FENRERENSettings.Instance;
				utController = new UserTrackingController (bridge);
				rnController = new RemoteNotificationController (bridge);
				pnDelegate = new PNDelegate ();


				bridge.OnPNCallbackReceived +=  new System.Action<string>(pnDelegate.PNCallbackReceived);
				FENRERENMain.UTController = utController;
				FENRERENMain.RNController = rnController;
				FENRERENBridge.Instance.UnityBridge = bridge;

				FENRERENMain.Instance.OnInitProfile += InitProfile;
				hasInitialized = true;
			} else {
				UnityEngine.Debug.Log ("Platform already Initialized");
			}
		}

		private static void InitProfile (object sender, System.EventArgs args)
		{
			RefreshDeviceProfile ();
		}

	static void InitBridge ()
		{
			if (bridge == null) {
				bridgeObject = new GameObject ();
				bridgeObject.name = "FENRERENUnityBridgePlugin";
				bridgeObject.AddComponent<UnityBridgeAndroidPlugin> ();
				bridge = (UnityBridgeAndroidPlugin)bridgeObject.GetComponent (typeof(UnityBridgeAndroidPlugin));
				// The GameObject's name is passed to the native side so that it can address
				// messages back to this object.
				bridge.Init (bridgeObject.name);
			}
		}
		/// <summary>
		/// Keeps the existing DeviceProfile object and copies in only a freshly read
		/// deviceIdentity, so other fields already set on it survive.
		/// </summary>
		private static void RefreshDeviceProfile ()
		{

			DeviceProfile deviceProfile = FENRERENSettings.Instance.DeviceProfile;
			AndroidDeviceProfile devProfile = new AndroidDeviceProfile ();
			devProfile.SetAndroidDeviceInfo (bridge.GetUserAgent ());
			deviceProfile.deviceIdentity = devProfile.deviceIdentity;
		}

	private static void InitDeviceProfile ()
		{
			DeviceProfile deviceProfile;
			AndroidDeviceProfile devProfile = new AndroidDeviceProfile ();
			devProfile.SetAndroidDeviceInfo (bridge.GetUserAgent ());
			// Unlike RefreshDeviceProfile, this replaces the whole profile with the Android one.
			deviceProfile = devProfile;
			FENRERENSettings.Instance.DeviceProfile = deviceProfile;
		}

		//Gets a string representation of the Mac Address on OSX
		private static string GetMacAddress (string ipAddress)
		{
			string osVersion = SystemInfo.operatingSystem;
			string macAddress = string.Empty;
			string line = null;
			string networkInterfaceIpLabel = "inet " + ipAddress;
			string macRegexMatchPattern = "ether (?<mac>([0-9A-F]{2}[:-]){5}([0-9A-F]{2}))";
			Regex macRegex = new Regex (macRegexMatchPattern, RegexOptions.IgnoreCase);

			// On any other OS the ifconfig step is skipped and the result is an empty string.
			if (osVersion.Contains (OS_MACOSX)) {

				ProcessStartInfo processSI = new ProcessStartInfo ("ifconfig");
				processSI.UseShellExecute = false;
				processSI.RedirectStandardInput = true;
				processSI.RedirectStandardOutput = true;
				Process proc = new Process ();
				proc.StartInfo = processSI;
				proc.Start ();
				line = proc.StandardOutput.ReadLine ();
				// Each ether match overwrites the previous one, and the loop stops at the line
				// holding this IP's inet entry. The result is therefore the last MAC listed before
				// that line. Colons are stripped afterwards, so 00:1A:2B:3C:4D:5E becomes
				// 001A2B3C4D5E.
				while (line != null) {
					MatchCollection matches = macRegex.Matches (line);
					if (matches.Count > 0) {
						macAddress = matches [0].Groups ["mac"].Value;
					} 
					if (line.Contains (networkInterfaceIpLabel)) {
						break;
					}
					line = proc.StandardOutput.ReadLine ();
				}
				proc.WaitForExit ();
			}
			macAddress = macAddress.Replace (":", string.Empty);
			return macAddress;
		}

	static void InitiOSPushHandler ()
		{
			if (ph == null) {
				bridgeObject.AddComponent<PushHandler> ();
				ph = (PushHandler)bridgeObject.GetComponent (typeof(PushHandler));
			}
		}
	}
}
