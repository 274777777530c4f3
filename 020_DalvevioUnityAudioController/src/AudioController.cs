/*
 * Entry point for playback. It creates one AudioChannel per channel type and attaches an
 * UpdateProxy to the static sound object with itself as the Updatable; Update passes the frame
 * duration on to every channel. The Play overloads add an engine AudioSource to the given object,
 * or to the static object, wrap it in an AudioHandle and hand it to the channel named by the
 * mixer. The effective volume of a handle is mixer volume times channel volume times MasterVolume.
 * Channel and master volumes are saved to and loaded from PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Unity.Interfaces;
using UnityEngine;
using IAudioClip = Dalvevio.Core.Unity.Interfaces.IAudioClip;
using IAudioSource = Dalvevio.Core.Unity.Interfaces.IAudioSource;

namespace Dalvevio.Unity.AudioController
{
    public class AudioController : IAudioController, IUpdatable
    {
        /// <summary>
        /// Keys are this prefix plus the enum name, for example "VOLUME_Music"; the master key is
        /// "VOLUME_MASTER".
        /// </summary>
        private const string VOLUME_PREFIX = "VOLUME_";
        private const string MASTER_VOLUME = VOLUME_PREFIX + "MASTER";

        private readonly IGameObject mStaticSoundGameObject;
        private readonly ILogger mLogger;

        public float MasterVolume
        {
            get { return mMasterVolume; }
            set
            {
                mMasterVolume = Mathf.Clamp01(value);
                // Channels only flag the change, so sounds pick up the new master volume on the
                // next Update. Example: mixer 0.8, channel 0.5 and master 0.5 give 0.2.
                mAudioChannels.Apply(ac => ac.AdjustVolumes());
            }
        }

        private readonly List<AudioChannel> mAudioChannels = new List<AudioChannel>();

        private float mMasterVolume = 1.0f;

        public AudioController(IGameObject staticSoundGameObject, ILogger logger)
        {
            mStaticSoundGameObject = staticSoundGameObject;
            var updateProxy = mStaticSoundGameObject.EngineObject.AddComponent<UpdateProxy>();
            updateProxy.Updatable = this;
            mLogger = logger;
            // Creates one channel per enum value, which is why the Single lookups below find
            // exactly one match for any defined value.
            AudioChannel.ChannelTypes.Apply(act => mAudioChannels.Add(new AudioChannel(act, this)));
            IsAudioEnabled = true;
        }

        public bool IsAudioEnabled { get; set; }

        public void SavePlayerPrefs()
        {
            SaveVolumes();
        }

        public void LoadVolumesFromPlayerPrefs()
        {
            // Only keys that already exist are loaded; each value goes through SetChannelVolume
            // and is clamped to [0,1].
            AudioChannel.ChannelTypes.Where(channelType => PlayerPrefs.HasKey(VOLUME_PREFIX + channelType)).
                Apply(
                    channelType =>
                    GetAudioChannel(channelType).SetChannelVolume(PlayerPrefs.GetFloat(VOLUME_PREFIX + channelType)));

            if (PlayerPrefs.HasKey(MASTER_VOLUME))
            {
                MasterVolume = PlayerPrefs.GetFloat(MASTER_VOLUME);
            }
        }

        private void SaveVolumes()
        {
            // Stores the Volume getter, which includes the channel's current duck modifier.
            mAudioChannels.Apply(ac => PlayerPrefs.SetFloat(VOLUME_PREFIX + ac.Type, ac.Volume));
            PlayerPrefs.SetFloat(MASTER_VOLUME, MasterVolume);
        }

        public IList<AudioHandle> GetAudioHandles(AudioChannel.ChannelType audioChannelType)
        {
            return GetAudioChannel(audioChannelType).PlayingAudioHandles.GetAudioHandles();
        }

        public AudioChannel GetAudioChannel(AudioChannel.ChannelType audioChannelType)
        {
            // Single throws InvalidOperationException when no channel matches, for example for a
            // value cast to the enum that is not defined in it.
            return mAudioChannels.Single(ac => ac.Type == audioChannelType);
        }

        public void SetChannelVolume(AudioChannel.ChannelType audioChannelChannelType, float volume)
        {
            mAudioChannels.Single(ac => ac.Type == audioChannelChannelType).SetChannelVolume(volume);
        }

        public void SetMute(AudioChannel.ChannelType audioChannelChannelType, bool isMuted)
        {
            mAudioChannels.Single(ac => ac.Type == audioChannelChannelType).SetMute(isMuted);
        }

        public AudioHandle Play(IAudioClip audioClip, IAudioMixer audioMixer)
        {
            // The shorter overloads pass an empty callback rather than null, so the finished
            // notification is always a callable delegate.
            return Play(audioClip, audioMixer, null, () => { });
        }

        public AudioHandle Play(IAudioClip audioClip, IAudioMixer audioMixer, IGameObject audioObject)
        {
            return Play(audioClip, audioMixer, audioObject, () => { });
        }

        public AudioHandle Play(IAudioClip audioClip, IAudioMixer audioMixer, Action tellThatFinished)
        {
            return Play(audioClip, audioMixer, null, tellThatFinished);
        }

        public AudioHandle Play(UnityEngine.AudioSource audioSource, AudioChannel.ChannelType channelType)
        {
            // This uses Unity's overloaded equality, so a destroyed AudioSource counts as null
            // too.
            if (audioSource == null)
            {
                mLogger.Warning($"Trying to play NULL audioSource in {this}");
                return AudioHandle.CreateInvalid();
            }

            audioSource.enabled = true;

            var channel = mAudioChannels.Single(ac => ac.Type == channelType);

            // Copies the existing source's settings into a new mixer, because the AudioHandle
            // constructor writes the mixer values back onto the source.
            var audioMixer = new AudioMixer(channelType)
                {
                    DopplerLevel = audioSource.dopplerLevel, 
                    Loop = audioSource.loop,
                    MaxDistance = audioSource.maxDistance,
                    MinDistance = audioSource.minDistance,
                    Pan2D = audioSource.panStereo,
                    PanLevel = audioSource.spatialBlend,
                    Volume = audioSource.volume
                };

            var handle = new AudioHandle(audioMixer, new AudioSource(audioSource), channel);
            // Runs before StartAudioHandle so the first volume already includes the channel and
            // master factors, even if the handle is only delayed.
            handle.AdjustVolume();
            channel.StartAudioHandle(handle);
            return handle;
        }

        public AudioHandle Play(IAudioClip audioClip, IAudioMixer audioMixer, IGameObject audioObject,
                                Action tellThatFinished)
        {
            // When the input is invalid, the callback runs at once and an invalid handle is
            // returned, so callers waiting for completion are still notified.
            if (audioClip == null || audioClip.EngineObject == null)
            {
                mLogger.Warning($"Trying to play NULL audioClip in {this}");

                if (tellThatFinished != null)
                {
                    tellThatFinished();
                }

                return AudioHandle.CreateInvalid();
            }

            if (audioMixer == null)
            {
                mLogger.Warning($"Trying to play with NULL audioMixer in {this}");

                if (tellThatFinished != null)
                {
                    tellThatFinished();
                }

                return AudioHandle.CreateInvalid();
            }

            // The channel comes from the mixer, not from any argument, so the mixer decides where
            // the sound is grouped.
            var channel = mAudioChannels.Single(ac => ac.Type == audioMixer.ChannelType);

            IAudioSource audioSource;

            if (audioObject != null)
            {
                // A new AudioSource component is added on every call, so an object that plays
                // several sounds carries several components.
                audioSource = AddAudioSourceComponent(audioObject);
                var componentInfo = audioObject.GetComponentInfo();
                if (componentInfo != null)
                {
                    // The info label is overwritten by each play, so it shows the most recent clip
                    // name for that object.
                    componentInfo.Info = audioClip.EngineObject.name;
                }
            }
            else
            {
                audioSource = AddAudioSourceComponent(mStaticSoundGameObject);
                var componentInfo = mStaticSoundGameObject.GetComponentInfo();
                if (componentInfo != null)
                {
                    componentInfo.Info = audioClip.EngineObject.name;
                }
            }

            audioSource.AudioClip = audioClip;

            var audioHandle = new AudioHandle(audioMixer, audioSource, channel, tellThatFinished);
            channel.StartAudioHandle(audioHandle);

            return audioHandle;
        }

        private static IAudioSource AddAudioSourceComponent(IGameObject audioObject)
        {
            // AudioHandle.Destroy removes this component again through DestroyUnityObject.
            var audioSource = audioObject.EngineObject.AddComponent<UnityEngine.AudioSource>();
            return new AudioSource(audioSource);
        }

        public void Update(TimeSpan frameDuration)
        {
            mAudioChannels.Apply(ac => ac.Update(frameDuration));
        }
    }
}
