/*
 * Audio settings category with four volume entries, each defaulting to 1 and marked with a 0–1
 * Range; the category's display-name key comes from the constructor.
 */
using UnityEngine;

namespace RENSAREN.Client.Settings
{
	[System.Serializable]
	public class AudioSettings : ASettingsCategory
    {
		[Range(0f, 1f)]
		[SettingsEntry]
	    public SettingsFloatEntry MasterVolume = new SettingsFloatEntry(1, "Settings.Audio.MasterVolume.Name", "Settings.Audio.MasterVolume.Tooltip");

	    [Range(0f, 1f)]
		[SettingsEntry]
		public SettingsFloatEntry VoiceVolume = new SettingsFloatEntry(1, "Settings.Audio.VoiceVolume.Name", "Settings.Audio.VoiceVolume.Tooltip");
		
		[Range(0f, 1f)]
		[SettingsEntry]
		public SettingsFloatEntry SoundEffectsVolume = new SettingsFloatEntry(1, "Settings.Audio.SoundEffectsVolume.Name", "Settings.Audio.SoundEffectsVolume.Tooltip");

		[Range(0f, 1f)]
		[SettingsEntry]
		public SettingsFloatEntry MusicVolume = new SettingsFloatEntry(1, "Settings.Audio.MusicVolume.Name", "Settings.Audio.MusicVolume.Tooltip");
		
		/// <summary>
		/// SettingName is not serialized, so this constructor is what sets the category's name key.
		/// </summary>
		public AudioSettings(string categoryLoca)
		{
			SettingName = categoryLoca;
		}
	}

}
