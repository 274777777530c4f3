/*
 * Settings scene model for audio. It holds channel display names, per-channel volume keyed by
 * AudioChannel.ChannelType, a separate master volume, a quit button action and a call that saves
 * player preferences.
 */
using System;
using UnityEngine;
using Dalvevio.Unity.AudioController;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface ISettingsSceneViewModel
	{
		Action DoOnQuitButton { get; set; }

		String MusicChannelName { get; }

		String EffectsChannelName { get; }

		String CommentatorChannelName { get; }

		String UserInterfaceChannelName { get; }

		String MasterSliderName { get; }

		float GetChannelVolume (AudioChannel.ChannelType ct);

		void SetChannelVolume (AudioChannel.ChannelType ct, float volume);

		void SavePlayerPrefs ();

		float GetMasterVolume ();

		void SetMasterVolume (float volume);
	}

}
