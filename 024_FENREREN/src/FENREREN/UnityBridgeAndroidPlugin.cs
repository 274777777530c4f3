using UnityEngine;
using FENREREN.Core.Tracking;
using System;
using FENREREN.PushNotifications;

namespace FENREREN
{
	// WinRT stub is not provided, out of platform scope at this point
	// WP8 stub is not provided, out of platform scope at this point
	// Windows Desktop stub is not provided, out of platform scope at this point
	// Windows Store stub is not provided, out of platform scope at this point
	// OSX stub is missing, low priority
	// iOS stub is missing, out of platform scope at this point
	
	// Android is out of programmatically dependent on GameObject instance name as bridge information target
	
	public class UnityBridgeAndroidPlugin : UnityBridgePlugin
	{
		//*** Native Code function names
		private const string CurrentActivity = "currentActivity";
		private const string ClassUnityPlayer = "com.unity3d.player.UnityPlayer";
		private const string bridgeActivity = "com.fenreren.sdk.sample.app.unity.UnityBridgeActivity";
		private const string ppObject = "com.fenreren.sdk.sample.app.unity.PushPlanetController";
		protected const string ClassInstanceMethod = "getInstance";

		AndroidJavaClass androidClass;
		AndroidJavaObject androidActivity;
		private string gameObjectName;

		public event System.Action<string> OnPNCallbackReceived;

		/// <summary>
		/// gameObjectName is handed to Java as the target for calls back into Unity, so it must
		/// match this GameObject's name.
		/// </summary>
		public void Init(string gameObjectName)
		{
			this.gameObjectName = gameObjectName;
			//Attach current thread so C# can interact with Android 
			AndroidJNI.AttachCurrentThread ();
						
			// bridgeInit receives the object name before the test callback, so Java knows where to
			// send it.
			string[] parameters = { gameObjectName };
			CallAndroidStaticMethod (bridgeActivity, "bridgeInit", parameters);

			// Asks Java to call CheckMyObjectNameOnJava with "READY" on this object, checking the
			// name round trip.
			TestCallBackToUnity ();
			
			//Get Current Activity
			using (AndroidJavaClass unity =  new AndroidJavaClass( ClassUnityPlayer)){
				androidActivity = unity.GetStatic<AndroidJavaObject>(CurrentActivity);
			}
		}
		
		/// <summary>
		/// Builds a new class handle and calls getInstance on every access. It passes the activity,
		/// so Init must have run first.
		/// </summary>
		public AndroidJavaObject  GetPushPlanetAndroidJavaObject {
			
			get{
				UnityEngine.Debug.Log("AbstractAndroidAPI - GetAndroidJavaObject Merhod");
				AndroidJavaClass pp = new AndroidJavaClass(ppObject);
				UnityEngine.Debug.Log("AbstractAndroidAPI- GetActivity = "+GetActivity);
				AndroidJavaObject instance =  pp.CallStatic <AndroidJavaObject> (ClassInstanceMethod, GetActivity,gameObjectName);
				UnityEngine.Debug.Log("AbstractAndroidAPI- androidobject = "+ instance);
				return instance;
			}
		}
		
		public virtual AndroidJavaObject GetActivity {
			get {
					return androidActivity;
				}
			}
		
		/// <summary>
		/// Messages addressed by method name are ignored on Android.
		/// </summary>
		public override void ReceiveMessage (string method, object[] args) {}
		
		#region UnityBridgePlugin implementation
		public override string GetUserAgent()
		{
			return CallAndroidStaticMethodWithReturnValue<string>(bridgeActivity, "getUserAgent");
		}
		
		public void TestCallBackToUnity()
		{
			string[] parameters = { "CheckMyObjectNameOnJava", "READY" };
			CallAndroidStaticMethod (bridgeActivity, "callbackToUnityMethod", parameters);
		}
		
		/// <summary>
		/// Called from Java by this exact name, so renaming it breaks the callback requested in
		/// TestCallBackToUnity.
		/// </summary>
		public void CheckMyObjectNameOnJava (string message)
		{
			if (message == "READY") {
				string objectName =CallAndroidStaticMethodWithReturnValue<string>(bridgeActivity, "GetMyObjName");
				UnityEngine.Debug.Log (objectName);
			}
		}
		#endregion
		
		public override void RegisterForRemoteNotification()
		{
			UnityEngine.Debug.Log ("Platform Android Plugin Register For remote notification");
			CallPPAndroidMethod ("registerMessageCenter");
		}
		
		public override void SetPushNotificationsIcon(string iconName)
		{
			// A null icon name throws here before anything reaches Java.
			if (iconName != null)
			{
				string[] parameters = {iconName};
				CallAndroidStaticMethod (bridgeActivity, "SetPushNotificationIcon", parameters);
			}
			else 
			{ throw new ArgumentNullException("icon name is null");}
		}
		
		public override void UnregisterFromRemoteNotification()
		{
			UnityEngine.Debug.Log ("Platform Android Plugin Unregister for remote notification");
			CallPPAndroidMethod ("unregisterPushPlanet");
		}

		public override void SubscribeToGroup(string groupId)
		{
			UnityEngine.Debug.Log ("Platform subscribeToGroup");
			string[] parameters = {groupId};
			CallPPAndroidMethod ("subscribeToGroup", parameters);
		}

		public override void UnsubscribeFromGroup(string groupId)
		{
			UnityEngine.Debug.Log ("Platform UnsubscribeFromGroup");
			string[] parameters = {groupId};
			CallPPAndroidMethod ("unsubscribeFromGroup", parameters);
		}

		/// <summary>
		/// OnPNCallbackReceived must have a subscriber before any push arrives, because Invoke on a
		/// null event throws; Platform.Init adds one.
		/// </summary>
		public override void PNCallbackReceived (string message)
		{
			UnityEngine.Debug.Log ("PNCallbackReceived");
			OnPNCallbackReceived.Invoke (message);
		}

		#region common private methods

		private void CallAndroidStaticMethod(string javaClassName, string methodName, params object[] args)
		{
			androidClass = new AndroidJavaClass(javaClassName);
			androidClass.CallStatic(methodName, args);
		}

		private void CallPPAndroidMethod(string methodName, params object[] args)
		{
			GetPushPlanetAndroidJavaObject.Call(methodName, args);
		}
		
		/// <summary>
		/// Calling with no extra arguments passes an empty array, not null, so the no-argument
		/// branch runs only when null is passed explicitly.
		/// </summary>
		private T CallAndroidStaticMethodWithReturnValue<T>(string javaClassName, string methodName, params object[] args)
		{
			androidClass = new AndroidJavaClass(javaClassName);
			if (args == null)
			{
				return androidClass.CallStatic<T>(methodName);
			} 
			else 
			{
				return androidClass.CallStatic<T> (methodName, args);
			}
		}
		#endregion

		public void Awake ()
		{
			// Kept across scene loads so the object named for Java callbacks stays alive.
			DontDestroyOnLoad (this.gameObject);
		}
}
}
