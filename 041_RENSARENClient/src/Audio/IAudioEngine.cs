using System;
using Dalvevio.Audio.Parameters;
using UnityEngine;

namespace Dalvevio.Audio
{
    /// <summary>
    /// The sound engine as the client drives it: sound banks are loaded by package name, events
    /// are triggered globally or on a game object and return the id of the playing event, and
    /// parameters are set globally, per game object, or pushed and popped as global states.
    /// </summary>
    public interface IAudioEngine
    {
        void Load(string audioPackage);
        void LoadAsync(string audioPackage);
        void Unload(string audioPackage);

        uint Trigger(AudioGlobalEvent audioGlobalEvent);
        uint Trigger(GameObject target, AudioGameobjectEvent audioGameobjectEvent);
        /// <summary>
        /// The callback runs when the event has finished playing.
        /// </summary>
        uint Trigger(GameObject target, AudioGameobjectEvent audioGameobjectEvent, Action callback);
        /// <summary>
        /// Plays a voice file of the given language on the target.
        /// </summary>
        uint TriggerVoiceEvent(GameObject target, string voiceLanguage, string voiceFileName);
        void StopPlayingEvent(uint playingId);
        void StopVoiceEvent(GameObject target);

        void SetGlobal(AudioGlobalParameterFloat parameter, float value);
        void SetGlobal<T>(AudioGlobalParameter<T> parameter, T value);
        void SetGameobject<T>(GameObject gameObject, AudioGameobjectParameter<T> parameter, T value);
        void SetGameobject(GameObject gameObject, AudioParameterList parameters);
        /// <summary>
        /// Pop restores the value the parameter had before the matching Push.
        /// </summary>
        void Push<T>(AudioGlobalParameter<T> parameter, T value);
        void Pop<T>(AudioGlobalParameter<T> parameter);
        void TransferParameters(GameObject source, GameObject target, params AnAudioGameobjectParameter[] parameters);
        void RegisterAsAudioObject(GameObject gameObject);

        void SetCurrentMasterVolume(float volume);
        GameObject GetCurrentAudioListener();
    }
}
