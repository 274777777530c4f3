/*
 * Declares the audio front end: the master volume and enabled state, saving and loading volumes
 * through player prefs, and per-channel volume, mute, channel and handle lookup. It also has Play
 * overloads that return an AudioHandle. These differ in whether a game object and a finish
 * callback are passed, and the last one takes an engine AudioSource and a channel type instead of
 * a clip and a mixer.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Unity.Interfaces;
using IAudioClip = Dalvevio.Core.Unity.Interfaces.IAudioClip;

namespace Dalvevio.Unity.AudioController
{
    /// <summary>
    /// Plays sounds on their channels and keeps the master and channel volumes.
    /// </summary>
    public interface IAudioController
    {
        float MasterVolume { get; set; }

        bool IsAudioEnabled { get; set; }

        void SavePlayerPrefs();

        void LoadVolumesFromPlayerPrefs();

        IList<AudioHandle> GetAudioHandles(AudioChannel.ChannelType audioChannelType);

        AudioChannel GetAudioChannel(AudioChannel.ChannelType audioChannelType);

        void SetChannelVolume(AudioChannel.ChannelType audioChannelChannelType, float volume);

        void SetMute(AudioChannel.ChannelType audioChannelChannelType, bool isMuted);

        AudioHandle Play(IAudioClip audioClip, IAudioMixer audioMixer);

        AudioHandle Play(IAudioClip audioClip, IAudioMixer audioMixer, IGameObject audioObject);

        AudioHandle Play(IAudioClip audioClip, IAudioMixer audioMixer, Action tellThatFinished);

        AudioHandle Play(IAudioClip audioClip, IAudioMixer audioMixer, IGameObject audioObject, Action tellThatFinished);

        AudioHandle Play(UnityEngine.AudioSource audioSource, AudioChannel.ChannelType channelType);
    }
}
