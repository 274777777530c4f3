using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Content.Effects;
using UnityEngine;

namespace RENSAREN.Content.Character
{
    /// <summary>
    /// Holds a character's sounds, one clip per CharacterSoundType, as set on the prefab. The
    /// sound effects read them through SoundLookup.
    /// </summary>
    public class AgentSounds : MonoBehaviour
    {
        [Serializable]
        public class AgentSound
        {
            public CharacterSoundType SoundType;
            public AudioClip Clip;
        }

        public List<AgentSound> Sounds = new List<AgentSound>();

        private Dictionary<CharacterSoundType, AudioClip> mSoundLookup;

        /// <summary>
        /// Built from Sounds on first read. Null when no sound is set, so the effects can tell a
        /// character without sounds from one that only lacks a single type. A type listed twice
        /// keeps its last clip.
        /// </summary>
        public IDictionary<CharacterSoundType, AudioClip> SoundLookup
        {
            get
            {
                if (mSoundLookup == null && Sounds != null && Sounds.Count > 0)
                {
                    mSoundLookup = new Dictionary<CharacterSoundType, AudioClip>(new AotCompatibleComparer<CharacterSoundType>());
                    foreach (var sound in Sounds)
                        mSoundLookup[sound.SoundType] = sound.Clip;
                }

                return mSoundLookup;
            }
        }
    }
}
