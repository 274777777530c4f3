/*
 * Backs the typed storage with UnityEngine.PlayerPrefs, writing each already-suffixed key directly
 * and adding the suffix itself only in HasKeyByType and DeleteKeyHelper.
 */
using System.Runtime.Serialization.Formatters.Binary;

namespace FENREREN.Core.Storage
{
    internal class PlayerPrefStorage : PlayerPrefService
    {
        public PlayerPrefStorage()
            : base() {
		}

		public override void SetIntHelper(string key, int value)
		{
			UnityEngine.PlayerPrefs.SetInt (key, value);
		}

		public override void SetFloatHelper(string key, float value)
		{
			UnityEngine.PlayerPrefs.SetFloat (key, value);
		}

		public override void SetStringHelper(string key, string value)
		{
			UnityEngine.PlayerPrefs.SetString (key, value);
		}

		public override bool HasKeyByType(string key, string type)
		{
			return UnityEngine.PlayerPrefs.HasKey (key + type);
		}

		public override int GetIntHelper(string key)
		{
			return UnityEngine.PlayerPrefs.GetInt (key);
		}

		public override float GetFloatHelper(string key)
		{
			return UnityEngine.PlayerPrefs.GetFloat (key);
		}

		public override string GetStringHelper(string key)
		{
			return UnityEngine.PlayerPrefs.GetString (key);
		}

		public override void DeleteKeyHelper(string key, string type)
		{
			UnityEngine.PlayerPrefs.DeleteKey (key + type);
		}

		public override bool HasKey(string key)
		{
			// A key counts as present if any of the four suffixed entries exists, e.g. "score" is
			// found when only "scoreF" is stored.
			string[] valueTypes = new string[4] {INT_KEY, FLOAT_KEY, STRING_KEY, OBJECT_KEY};
			
			for (int i = 0; i < valueTypes.Length; ++i)
			{
				if(UnityEngine.PlayerPrefs.HasKey(key + valueTypes[i]))
					return true;
			}

			return false;
		}

		public override bool SaveSyncHelper()
		{
			// PlayerPrefs.Save returns nothing, so the result is always true.
			UnityEngine.PlayerPrefs.Save ();
			return true;
		}

		public override void DeleteAll()
		{
			// Clears every PlayerPrefs entry, including ones not written through this class.
			UnityEngine.PlayerPrefs.DeleteAll ();
		}
	}
}
