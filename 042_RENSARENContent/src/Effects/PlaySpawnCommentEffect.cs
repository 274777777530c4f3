/*
 * Speaks the source character's spawn commentator clip, taken from its AgentSounds lookup, through
 * the commentator. If the lookup or that clip is missing it logs a warning instead, and in every
 * case it finishes within Execute.
 */
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.Character;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class PlaySpawnCommentEffect : MonoBehaviour, IVisualEffect
    {
        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            var effectParams = programmingEnvironment.ToParameters();

            var source = effectParams.Source.GameObject;
            var agentSounds = source.GetComponent<AgentSounds>();

            var sounds = agentSounds.SoundLookup;
            if (sounds == null)
            {
                Logger.Warning("No 'character sounds' set for character {0}", source.name);
            }
            else
            {
                // The key check runs first, and short-circuit evaluation keeps the lookup from
                // being indexed with an absent key.
                if (!sounds.ContainsKey(CharacterSoundType.SpawnCommentator) || sounds[CharacterSoundType.SpawnCommentator] == null)
                {
                    Logger.Warning("No 'SpawnCommentator' sound set for character {0}", source.name);
                }
                else
                {
                    CommentatorFactory.Instance.Speak(sounds[CharacterSoundType.SpawnCommentator], 0, 0);
                }
            }

            // Reported in the warning cases too, so the timeline is not left waiting on this effect.
            owningTimeline.EffectFinished(this);
        }

        /// <summary>
        /// Empty because no state outlives Execute.
        /// </summary>
        public void ResetAndDeactivate()
        {
        }
    }
}
