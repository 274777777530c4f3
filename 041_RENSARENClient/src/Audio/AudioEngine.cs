/*
 * Plays clips from resource folders on Unity AudioSources and keeps all of its state in static
 * dictionaries. Load fills a bank. A trigger looks the event name up across the loaded banks, adds
 * a new AudioSource to the target at its mixer's volume and records it under a fresh playing ID. A
 * PlayingEventWatcher added beside the source removes the record and runs the callback once the
 * clip ends. Stop calls remove the record first, which makes the watcher remove itself without
 * calling back; global states, pushed states and per-object switches are only stored for the
 * static getters.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Audio.Parameters;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Dalvevio.Audio
{
    /// <summary>
    /// The sound engine over the engine's audio sources. There is one sound engine behind all
    /// instances: loaded banks, parameters and playing events are shared, so any instance may
    /// stop what another one started. A bank is the folder Audio/&lt;bank&gt; of the resources, its
    /// clips are named after the play events; a "stop_X" event stops the playing "play_X" events.
    /// Voice files lie in Audio/Voice/&lt;language&gt;/.
    /// </summary>
    public class AudioEngine : IAudioEngine
    {
        /// <summary>
        /// The package name is appended directly, so Load("Music") reads every clip under
        /// Audio/Music in the resources.
        /// </summary>
        private const string BANK_FOLDER = "Audio/";
        private const string VOICE_FOLDER = "Audio/Voice/";
        /// <summary>
        /// Stop events find play events by swapping these prefixes: "stop_rain" stops every playing
        /// "play_rain".
        /// </summary>
        private const string PLAY_PREFIX = "play_";
        private const string STOP_PREFIX = "stop_";
        /// <summary>
        /// Names of global float parameters that are read as volumes; a play uses overall times its
        /// own mixer.
        /// </summary>
        private const string MIXER_OVERALL = "overall";
        private const string MIXER_MUSIC = "music";
        private const string MIXER_DIALOGUE = "dialogue";
        private const string MIXER_SOUNDEFFECTS = "soundeffects";
        /// <summary>
        /// Clips found in the bank with exactly this name play on the music mixer, clips of every
        /// other bank on the sound effects mixer.
        /// </summary>
        private const string MUSIC_BANK = "Music";

        /// <summary>
        /// Record of one playing clip. The mixer is kept so a later volume change can be applied
        /// again, IsVoice lets StopVoiceEvent pick out voice clips, and the callback waits for the
        /// watcher.
        /// </summary>
        private class PlayingEvent
        {
            public string EventName;
            public string Mixer;
            public AudioSource Source;
            public bool IsVoice;
            public Action Callback;
        }

        /// <summary>
        /// Bank name to clip name to clip; if two clips in one folder share a name, the one loaded
        /// last is kept.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, AudioClip>> sBanks = new Dictionary<string, Dictionary<string, AudioClip>>();
        /// <summary>
        /// Holds only events still playing; a missing ID means the event has finished or was
        /// stopped.
        /// </summary>
        private static readonly Dictionary<uint, PlayingEvent> sPlayingEvents = new Dictionary<uint, PlayingEvent>();
        private static readonly Dictionary<string, float> sGlobalFloats = new Dictionary<string, float>();
        private static readonly Dictionary<string, object> sGlobalStates = new Dictionary<string, object>();
        /// <summary>
        /// One stack per global state, holding the values that Push displaced; a null entry marks a
        /// state that was unset.
        /// </summary>
        private static readonly Dictionary<string, Stack<object>> sPushedStates = new Dictionary<string, Stack<object>>();
        private static readonly Dictionary<GameObject, Dictionary<string, string>> sGameobjectValues = new Dictionary<GameObject, Dictionary<string, string>>();
        /// <summary>
        /// Starts at 1, so 0 can be returned to mean that nothing plays.
        /// </summary>
        private static uint sNextPlayingId = 1;
        private static GameObject sGlobalAudioObject;

        /// <summary>
        /// The value of a global parameter or state as last set, or null.
        /// </summary>
        public static object GetGlobal(string parameterName)
        {
            float value;
            // Floats are looked up first, so a name set both as float and as state reads as the
            // float.
            if (sGlobalFloats.TryGetValue(parameterName, out value))
                return value;
            object state;
            return sGlobalStates.TryGetValue(parameterName, out state) ? state : null;
        }

        /// <summary>
        /// The value of a switch of a game object as last set, or null.
        /// </summary>
        public static string GetGameobjectValue(GameObject gameObject, string parameterName)
        {
            Dictionary<string, string> values;
            string value;
            // A null object, an unregistered object and an unset switch all give null.
            return gameObject != null && sGameobjectValues.TryGetValue(gameObject, out values) && values.TryGetValue(parameterName, out value) ? value : null;
        }

        public void Load(string audioPackage)
        {
            var clips = new Dictionary<string, AudioClip>();
            // Replaces the whole bank, so reloading drops clips that left the folder; an empty or
            // missing folder gives an empty bank.
            foreach (var clip in Resources.LoadAll<AudioClip>(BANK_FOLDER + audioPackage))
                clips[clip.name] = clip;
            sBanks[audioPackage] = clips;
        }

        /// <summary>
        /// The clips are read from the resources at once; the caller does not wait either way.
        /// </summary>
        public void LoadAsync(string audioPackage)
        {
            Load(audioPackage);
        }

        public void Unload(string audioPackage)
        {
            // Affects only later triggers; clips of this bank that are already playing keep their
            // sources until they end or are stopped.
            sBanks.Remove(audioPackage);
        }

        public uint Trigger(AudioGlobalEvent audioGlobalEvent)
        {
            // Global events play on one shared object, created on first use.
            return TriggerEvent(GetGlobalAudioObject(), audioGlobalEvent.Name, null);
        }

        public uint Trigger(GameObject target, AudioGameobjectEvent audioGameobjectEvent)
        {
            return TriggerEvent(target, audioGameobjectEvent.Name, null);
        }

        public uint Trigger(GameObject target, AudioGameobjectEvent audioGameobjectEvent, Action callback)
        {
            return TriggerEvent(target, audioGameobjectEvent.Name, callback);
        }

        public uint TriggerVoiceEvent(GameObject target, string voiceLanguage, string voiceFileName)
        {
            if (target == null)
                return 0;
            // Voice clips are loaded on each call, not from a bank; language "en" and file "intro"
            // read Audio/Voice/en/intro.
            var clip = Resources.Load<AudioClip>(VOICE_FOLDER + voiceLanguage + "/" + voiceFileName);
            if (clip == null)
                return 0;
            // Voice plays on the dialogue mixer without a callback, and the file name is recorded
            // as its event name.
            return Play(target, voiceFileName, clip, MIXER_DIALOGUE, true, null);
        }

        public void StopPlayingEvent(uint playingId)
        {
            PlayingEvent playingEvent;
            if (!sPlayingEvents.TryGetValue(playingId, out playingEvent))
                return;
            // Removing the record before stopping makes the watcher destroy itself on its next
            // Update without running the callback, so a stopped event never calls back.
            sPlayingEvents.Remove(playingId);
            if (playingEvent.Source != null)
            {
                playingEvent.Source.Stop();
                Object.Destroy(playingEvent.Source);
            }
        }

        public void StopVoiceEvent(GameObject target)
        {
            // Walks a copy, because StopPlayingEvent removes entries from the dictionary, which
            // would make enumerating the dictionary itself throw.
            foreach (var pair in new List<KeyValuePair<uint, PlayingEvent>>(sPlayingEvents))
            {
                // Only voice events on this exact object stop; music and sound effects on it keep
                // playing.
                if (pair.Value.IsVoice && pair.Value.Source != null && pair.Value.Source.gameObject == target)
                    StopPlayingEvent(pair.Key);
            }
        }

        public void SetGlobal(AudioGlobalParameterFloat parameter, float value)
        {
            sGlobalFloats[parameter.Name] = value;
            // Mixer volumes reach the sources already playing.
            foreach (var playingEvent in sPlayingEvents.Values)
            {
                if (playingEvent.Source != null)
                    playingEvent.Source.volume = MixerVolume(playingEvent.Mixer);
            }
        }

        public void SetGlobal<T>(AudioGlobalParameter<T> parameter, T value)
        {
            sGlobalStates[parameter.Name] = value;
        }

        public void SetGameobject<T>(GameObject gameObject, AudioGameobjectParameter<T> parameter, T value)
        {
            // Stored as the value's string form; setting the same name again overwrites it.
            GetValues(gameObject)[parameter.Name] = value.ToString();
        }

        public void SetGameobject(GameObject gameObject, AudioParameterList parameters)
        {
            var values = GetValues(gameObject);
            foreach (var pair in parameters.Values)
                values[pair.Key] = pair.Value;
        }

        /// <summary>
        /// Saves the current state, or null when unset, before setting the new value. Example: with
        /// "Combat" set, Push "Boss" and then Pop restore "Combat"; Push on an unset state and then
        /// Pop remove it again.
        /// </summary>
        public void Push<T>(AudioGlobalParameter<T> parameter, T value)
        {
            Stack<object> pushed;
            if (!sPushedStates.TryGetValue(parameter.Name, out pushed))
            {
                pushed = new Stack<object>();
                sPushedStates[parameter.Name] = pushed;
            }
            object previous;
            sGlobalStates.TryGetValue(parameter.Name, out previous);
            pushed.Push(previous);
            sGlobalStates[parameter.Name] = value;
        }

        public void Pop<T>(AudioGlobalParameter<T> parameter)
        {
            Stack<object> pushed;
            // A Pop without a matching Push does nothing. A SetGlobal made between Push and Pop is
            // overwritten by the restored value.
            if (!sPushedStates.TryGetValue(parameter.Name, out pushed) || pushed.Count == 0)
                return;
            object previous = pushed.Pop();
            if (previous == null)
                sGlobalStates.Remove(parameter.Name);
            else
                sGlobalStates[parameter.Name] = previous;
        }

        public void TransferParameters(GameObject source, GameObject target, params AnAudioGameobjectParameter[] parameters)
        {
            Dictionary<string, string> sourceValues;
            // An unknown source copies nothing and creates no target entry; names the source lacks
            // keep the target's existing values.
            if (source == null || !sGameobjectValues.TryGetValue(source, out sourceValues))
                return;
            var targetValues = GetValues(target);
            foreach (var parameter in parameters)
            {
                string value;
                if (sourceValues.TryGetValue(parameter.Name, out value))
                    targetValues[parameter.Name] = value;
            }
        }

        public void RegisterAsAudioObject(GameObject gameObject)
        {
            // Only creates the object's empty switch entry.
            GetValues(gameObject);
        }

        /// <summary>
        /// The volume is given from 0 to 100, as the mixer parameters.
        /// </summary>
        public void SetCurrentMasterVolume(float volume)
        {
            // Example: 75 gives a listener volume of 0.75, 150 is clamped to 1 and -10 to 0.
            AudioListener.volume = Mathf.Clamp01(volume / 100f);
        }

        public GameObject GetCurrentAudioListener()
        {
            // Takes whichever listener Unity finds first; null when the scene has none.
            var listener = Object.FindObjectOfType<AudioListener>();
            return listener != null ? listener.gameObject : null;
        }

        private uint TriggerEvent(GameObject target, string eventName, Action callback)
        {
            // The ordinal comparison keeps culture rules from changing which names count as stop
            // events.
            if (eventName.StartsWith(STOP_PREFIX, StringComparison.Ordinal))
            {
                string playName = PLAY_PREFIX + eventName.Substring(STOP_PREFIX.Length);
                foreach (var pair in new List<KeyValuePair<uint, PlayingEvent>>(sPlayingEvents))
                {
                    if (pair.Value.EventName == playName)
                        StopPlayingEvent(pair.Key);
                }
                // A stop event plays nothing, so it returns 0 and its callback never runs.
                return 0;
            }
            // Banks are searched in dictionary order and the first bank holding the name wins, so
            // a name found in two banks plays from only one of them.
            foreach (var bank in sBanks)
            {
                AudioClip clip;
                if (bank.Value.TryGetValue(eventName, out clip))
                    return Play(target, eventName, clip, bank.Key == MUSIC_BANK ? MIXER_MUSIC : MIXER_SOUNDEFFECTS, false, callback);
            }
            // An event no loaded bank knows plays nothing, so it has finished at once.
            if (callback != null)
                callback();
            return 0;
        }

        private uint Play(GameObject target, string eventName, AudioClip clip, string mixer, bool isVoice, Action callback)
        {
            // Without a target the event counts as finished at once, and the callback runs
            // synchronously.
            if (target == null)
            {
                if (callback != null)
                    callback();
                return 0;
            }
            // Each play gets its own source, so overlapping events on one object neither cut each
            // other off nor share a volume.
            var source = target.AddComponent<AudioSource>();
            source.playOnAwake = false;
            source.clip = clip;
            // Example: overall 80 and soundeffects 50 give 0.8 × 0.5 = 0.4; a mixer never set
            // counts as 100.
            source.volume = MixerVolume(mixer);
            source.Play();
            uint playingId = sNextPlayingId++;
            sPlayingEvents[playingId] = new PlayingEvent { EventName = eventName, Mixer = mixer, Source = source, IsVoice = isVoice, Callback = callback };
            // The watcher sits on the target beside the source and ends the event once the clip
            // stops.
            target.AddComponent<PlayingEventWatcher>().PlayingId = playingId;
            return playingId;
        }

        private static float MixerVolume(string mixer)
        {
            return GlobalFloat(MIXER_OVERALL) * GlobalFloat(mixer);
        }

        private static float GlobalFloat(string name)
        {
            float value;
            // Values are on a 0 to 100 scale: 150 is clamped to 1, and an unset name also reads as
            // 1.
            return sGlobalFloats.TryGetValue(name, out value) ? Mathf.Clamp01(value / 100f) : 1f;
        }

        private static Dictionary<string, string> GetValues(GameObject gameObject)
        {
            Dictionary<string, string> values;
            if (!sGameobjectValues.TryGetValue(gameObject, out values))
            {
                values = new Dictionary<string, string>();
                sGameobjectValues[gameObject] = values;
            }
            return values;
        }

        private static GameObject GetGlobalAudioObject()
        {
            // Unity's null check is also true for a destroyed object, so a destroyed global object
            // is created again.
            if (sGlobalAudioObject == null)
            {
                sGlobalAudioObject = new GameObject("GlobalAudio");
                // Kept across scene loads so global events keep playing.
                Object.DontDestroyOnLoad(sGlobalAudioObject);
            }
            return sGlobalAudioObject;
        }

        /// <summary>
        /// Ends a playing event when its clip has finished: its source goes and its callback runs.
        /// </summary>
        internal class PlayingEventWatcher : MonoBehaviour
        {
            public uint PlayingId;

            private void Update()
            {
                PlayingEvent playingEvent;
                // A missing record means the event was stopped, so the watcher only removes
                // itself.
                if (!sPlayingEvents.TryGetValue(PlayingId, out playingEvent))
                {
                    Destroy(this);
                    return;
                }
                // A source destroyed from outside counts as finished, just like one that stopped
                // playing.
                if (playingEvent.Source != null && playingEvent.Source.isPlaying)
                    return;
                // The record goes before the callback runs, so the callback may trigger or stop
                // events without meeting this one.
                sPlayingEvents.Remove(PlayingId);
                if (playingEvent.Source != null)
                    Destroy(playingEvent.Source);
                Destroy(this);
                if (playingEvent.Callback != null)
                    playingEvent.Callback();
            }
        }
    }
}
