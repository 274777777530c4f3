/*
 * Plays a character sound of the chosen type on the source or on the hinted targets, and reports
 * to the timeline once playback has finished. Execute resolves the target game objects and
 * collects the matching clip from each one's AgentSounds lookup into mAudioClipsByGameObject. It
 * then builds a SoundEffectPlayer over that map, and the actual Play call waits for the next
 * Update. Update watches the returned promise and reports completion once it has finished with a
 * true value. The spawn commentator type is refused here and left to PlaySpawnCommentEffect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.Character;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class PlayGetDamageSoundEffect : MonoBehaviour, IVisualEffect
    {
        public AudioMixer AudioMixer = new AudioMixer(AudioChannel.ChannelType.Effects);

        public CharacterSoundType SoundType;

        public EffectTargetType Target = EffectTargetType.Target;

        [UsedImplicitly]
        public string VisualizationHint = "AllEntities";

        /// <summary>
        /// Filled by BuildAudioClipsByGameObject and handed to SoundEffectPlayer; it is keyed by
        /// target game object, with one list of clips per target.
        /// </summary>
        private readonly Dictionary<GameObject, List<AudioClip>> mAudioClipsByGameObject = new Dictionary<GameObject, List<AudioClip>>();
        private SoundEffectPlayer mHelper;
        private bool mWasPlaying;
        private bool mStartPlaying;
        private ITimeline mOwningTimeline;
        private IEnumerable<GameObject> mTargets;
        private IPromise<bool> mFinishedPlaying;

        private IDictionary<CharacterSoundType, AudioClip> mSoundLookup;

        [Conditional("VERBOSE")]
        private void LogWarning(string message)
        {
            UnityEngine.Debug.LogWarning(string.Format("PlayGetDamageSoundEffect.cs:{0}", message));
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;
            VisualActivityParameters parameters = programmingEnvironment.ToParameters();

            GetTargets(parameters);

            BuildAudioClipsByGameObject();

            mStartPlaying = true;
            // The spawn comment is rejected here and finished at once, and playback is not started
            // because mHelper is never created.
            if (SoundType == CharacterSoundType.SpawnCommentator)
            {
                Logger.Error("PlayGetDamageSoundEffect-Execute: For commentator, use PlaySpawnCommentEffect");
                mStartPlaying = false;
                owningTimeline.EffectFinished(this);
            }
            else
            {
                AudioMixer.ChannelType = AudioChannel.ChannelType.Effects;
                mHelper = new SoundEffectPlayer(this, AudioMixer, mAudioClipsByGameObject, owningTimeline);
            }
        }

        private void GetTargets(VisualActivityParameters parameters)
        {
            switch (Target)
            {
                case EffectTargetType.Source:
                    {
                        mTargets = new[] { parameters.Source.GameObject };
                        break;
                    }
                case EffectTargetType.Target:
                    {
                        var targetAgents = parameters.QueryForAgentIdsWithHint(VisualizationHint);
                        // Left as a deferred LINQ query, which is enumerated only by the Distinct
                        // call in BuildAudioClipsByGameObject.
                        mTargets = parameters.Targets.Where(t => targetAgents.ContainsAotCompatible(t.ID)).Select(t => t.GameObject);
                        break;
                    }

                default:
                    throw new ArgumentOutOfRangeException("Target", "Unkown target type");
            }
        }

        private void BuildAudioClipsByGameObject()
        {
            // Duplicates are removed first so a target listed twice gets one clip in this pass.
            var targets = mTargets.Distinct(new AotCompatibleComparer<GameObject>()).ToList();

            foreach (var target in targets)
            {
                // Reassigned for each target, so the field keeps only the last target's table.
                mSoundLookup = target.gameObject.GetComponent<AgentSounds>().SoundLookup;

                if (mSoundLookup == null)
                {
                    Logger.Warning("No 'character sounds' set for character {0}", target.name);
                    continue;
                }

                if (!mSoundLookup.ContainsKey(SoundType) || mSoundLookup[SoundType] == null)
                {
                    Logger.Warning("No '{0}' sound set for character {1}", SoundType, target.name);
                    continue;
                }

                // Finds an existing entry by Equals; a default KeyValuePair has a null key, which
                // marks no match.
                var matchingEntry = mAudioClipsByGameObject.SingleOrDefault(o => o.Key.Equals(target));
                if (matchingEntry.Key != null)
                {
                    matchingEntry.Value.Add(mSoundLookup[SoundType]);
                }
                else
                {
                    var clipList = new List<AudioClip>();
                    clipList.Add(mSoundLookup[SoundType]);
                    mAudioClipsByGameObject.Add(target, clipList);
                }
            }
        }

        private void Update()
        {
            // Checked before starting new playback so a promise from an earlier Update is seen;
            // mFinishedPlaying is read only once mWasPlaying is set, which happens right after
            // Play returns it.
            if (mWasPlaying && mFinishedPlaying.HasFinished && mFinishedPlaying.Value)
            {
                mWasPlaying = false;
                mOwningTimeline.EffectFinished(this);
            }

            if (!mStartPlaying)
            {
                return;
            }

            // Playback starts in the first Update after Execute, not in Execute itself.
            mFinishedPlaying = mHelper.Play();
            mWasPlaying = true;
            mStartPlaying = false;
        }

        public void ResetAndDeactivate()
        {
            mWasPlaying = false;
            // mHelper stays null when Execute has not run or took the spawn commentator branch.
            if (mHelper != null)
            {
                mHelper.ResetAndDeactivate();
            }
        }
    }
}
