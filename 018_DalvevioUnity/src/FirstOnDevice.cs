using System;
using UnityEngine;

namespace Dalvevio.Unity
{
	/// <summary>
	/// Ensures, that operation with given identifier will be done only once per Device
	/// Points of Interest: player prefs
	/// </summary>
	public static class FirstOnDevice
	{
		private const string FOD_PREFIX = "FoD_";

		/// <summary>
		/// Do the specified action once on device.
		/// </summary>
		/// <param name="action">Action.</param>
		/// <param name="identifier">Identifier.</param>
		public static bool Do(Action action, string identifier)
		{
			if (PlayerPrefs.HasKey(FOD_PREFIX + identifier))
			{
				return false;
			}

			// The action runs before the key is written, so if it throws, nothing is stored and it
			// runs again on the next call.
			action.Invoke();

			// Only the key's presence is checked and the stored value is never read. For example,
			// identifier "intro" gives key "FoD_intro".
			PlayerPrefs.SetInt(FOD_PREFIX + identifier, 1337);
			PlayerPrefs.Save();

			return true;
		}

		public static bool WouldDo(string identifier)
		{
			return !PlayerPrefs.HasKey(FOD_PREFIX + identifier);
		}
	}
}
