/*
 * Abstract base for serializable settings groups; SettingName is excluded from serialization.
 */
using System;

namespace RENSAREN.Client.Settings
{
	[System.Serializable]
	public abstract class ASettingsCategory
	{
		[NonSerialized]
		public string SettingName;
	}
}
