using UnityEngine;
using FENREREN.Core.Tracking;
using FENREREN.Core.Analytics;
using System.Collections.Generic;

public class FenrerenUnityMessageReceiver : MonoBehaviour
{
	// Use this for initialization
	void Awake()
	{
		// Kept across scene loads so calls from the SDK still find this object after a scene
		// change.
		DontDestroyOnLoad (this.gameObject);
	}

	//***********
	// MESSAGES FROM THE SDK TO CALL SPECIFIC FUNCTIONS
	//***********

	//*** UserTracking ***//
	public void InitializeFenrerenModule()
	{
		FENREREN.Platform.Init ();
	}

	/// <summary>
	/// userId arrives as object and is cast to string, so any other type throws
	/// InvalidCastException.
	/// </summary>
	public void InitializeUserTracking (object userId)
	{
		FENREREN.Core.Tracking.UserProfile userProfile = new FENREREN.Core.Tracking.UserProfile ();
		userProfile.AddCustomInfo ((string)userId);
		FENREREN.Core.Tracking.UserTrackingManager.Instance.Track (userProfile);
		Debug.Log (string.Format ("Tracked user event: {0}", userId));
	}
	//*** End UserTracking ***//
	
	
	//*** AnalyticsBI ***//
	/// <summary>
	/// Handles in app purchase event data in the form of a JSON Object;
	/// calls the analytics manager's in app purchase event function.
	/// 
	/// <example>
	/// {"productId":"myProductId","quantity":1,"price":"2.99","currencyType":"USD","description":"SONG_1"}
	/// </example>
	/// </summary>
	/// <returns>void.</returns>
	/// <param name="parameter">JsonObject holding the layout of the eventData.</param>
	public void InAppPurchaseEvent (object parameter)
	{
		// parameter must already be a Dictionary<string, object>, or the cast throws.
		Dictionary<string, object> parameterDictionary = (Dictionary<string, object>)parameter;
		
		// Parameters passed to InAppPurchaseEvent
		string productId = GetValueForIdentifier<string> (parameterDictionary, "productId");
		// The stored value is unboxed directly, so quantity must be boxed as an int; a long or
		// double throws InvalidCastException.
		int quantity = GetValueForIdentifier<int> (parameterDictionary, "quantity");
		string price = GetValueForIdentifier<string> (parameterDictionary, "price");
		string currencyType = GetValueForIdentifier<string> (parameterDictionary, "currencyType");
		string description = GetValueForIdentifier<string> (parameterDictionary, "description");
		AnalyticsManager.Instance.InAppPurchaseEvent (productId, quantity, price, currencyType, description);
		Debug.Log (string.Format ("{0}, {1}, {2}, {3}, {4}", productId, quantity, price, currencyType, description));
	}
	//*** End AnalyticsBI ***//

	//***********
	// HELPERS
	//***********
	/*
	 * Retrieve values from the data dictionary based on a key
	 */
	private static T GetValueForIdentifier<T> (Dictionary<string, object> data, string identifier)
	{
		// A missing key is logged, not thrown, and yields default(T): null for the strings, 0 for
		// quantity. A key present with a null value gives the same result without the log.
		object value = null;
		if (!data.TryGetValue (identifier, out value)) {
			Debug.LogError (string.Format ("FenreRen inAppPurchaseEvent Data does not contain a value for '{0}'", identifier));
		}
		if (value == null) {
			return default(T);
		}
		return (T)value;
	}
}
