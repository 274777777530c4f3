/*
 * Plays a single clip for one timeline effect, either through the commentator or at the source or
 * hinted targets of the visual activity. Execute stores the timeline, resolves the targets, maps
 * each target GameObject to its clips and creates a SoundEffectPlayer. Playback itself starts in a
 * later Update. Update starts the player, then polls its promise and reports EffectFinished to the
 * timeline once that completes with true. On the commentator channel, Update speaks the clip and
 * reports it finished in the same call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.AudioController;
using UnityEngine;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Effects;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Content.Effects {

    /// <summary>
    /// The false argument makes any use of the class a compiler warning, not an error.
    /// </summary>
    [Obsolete("Rarely a need for 3D audio in Aerena. Use PlaySoundEffect2D instead! (QZ)", false)]
	public class PlaySoundEffect : MonoBehaviour, IVisualEffect  {

        public AudioClip AudioClip;
        public AudioMixer AudioMixer = new AudioMixer(AudioChannel.ChannelType.Effects);
        public EffectTargetType Target = EffectTargetType.Source;
	    /// <summary>
	    /// Used only for EffectTargetType.Target, where it selects which target agent ids are kept.
	    /// </summary>
	    public string VisualizationHint = "AllEntities";

        /// <summary>
        /// Set by Execute and consumed by the next Update, so playback starts in Update rather than
        /// in Execute.
        /// </summary>
        private bool mStartPlaying = false;
        private IEnumerable<GameObject> mTargets;
        private SoundEffectPlayer mSoundEffectPlayer;
	    private bool mWasPlaying;

        /// <summary>
        /// ResetAndDeactivate does not clear this, so a repeated Execute appends the clip again to
        /// GameObjects already present.
        /// </summary>
        private readonly Dictionary<GameObject, List<AudioClip>> mAudioClipsByGameObject = new Dictionary<GameObject, List<AudioClip>>();

	    private ITimeline mOwningTimeline;
        private IPromise<bool> mFinishedPlaying;

        [Conditional("VERBOSE")]
        private void LogWarning(string message)
        {
            UnityEngine.Debug.LogWarning(string.Format("PlaySoundEffect.cs:{0}", message));
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;
            var parameters = programmingEnvironment.ToParameters();

            // Commentator sounds need no targets or player; Update speaks the clip directly.
            if (AudioMixer.ChannelType == AudioChannel.ChannelType.Commentator)
            {
                mStartPlaying = true;
                return;
            }

            GetTargets(parameters);
            BuildAudioClipsByGameObject();

            mStartPlaying = true;

            mSoundEffectPlayer = new SoundEffectPlayer(this, AudioMixer, mAudioClipsByGameObject, owningTimeline);
        }

        private void GetTargets(VisualActivityParameters parameters)
        {
            switch (Target)
            {
            case EffectTargetType.Source:
                mTargets = new[] { parameters.Source.GameObject };
                break;
            case EffectTargetType.Target:
				var targetAgents = parameters.QueryForAgentIdsWithHint(VisualizationHint);
                // The Where and Select are lazy and run when BuildAudioClipsByGameObject
                // enumerates mTargets.
                mTargets = parameters.Targets.Where(t => targetAgents.ContainsAotCompatible(t.ID)).Select(t => t.GameObject);
                break;
            default:
                // Any other target type throws before mStartPlaying is set.
                throw new ArgumentOutOfRangeException("Target", "Unkown target type");
            }
        }

        private void BuildAudioClipsByGameObject()
        {
            var distinctTargets = mTargets.Distinct(new AotCompatibleComparer<GameObject>()).ToList();
            foreach (var target in distinctTargets)
            {
                // A missing key yields a default KeyValuePair whose Key is null, which is how "not
                // found" is detected below.
                var existingEntry = mAudioClipsByGameObject.SingleOrDefault(o => o.Key.Equals(target));
                if (existingEntry.Key != null)
                {
                    existingEntry.Value.Add(AudioClip);
                    continue;
                }

                var values = new List<AudioClip>();
                values.Add(AudioClip);
                mAudioClipsByGameObject.Add(target, values);
            }
        }

        public void Update()
        {
            if (mStartPlaying && AudioMixer.ChannelType == AudioChannel.ChannelType.Commentator)
            {
                Dalvevio.Unity.Audio.CommentatorFactory.Instance.Speak(AudioClip, 0, 0);
                mOwningTimeline.EffectFinished(this);
                mStartPlaying = false;
                return;
            }

            // This check runs on every Update, but EffectFinished is reported only once after
            // playback ends.
            if (mWasPlaying && mFinishedPlaying.HasFinished && mFinishedPlaying.Value)
            {
		        mWasPlaying = false;
		        mOwningTimeline.EffectFinished(this);
            }

            if (!mStartPlaying)
                return;

            // The check above polls this promise on later Updates; if it completes with false,
            // EffectFinished is not reported here.
            mFinishedPlaying = mSoundEffectPlayer.Play();
            mWasPlaying = true;
            mStartPlaying = false;
        }

        #region IVisualEffect Members

        public void ResetAndDeactivate()
        {
            // The player stays null until Execute runs for a non-commentator channel.
            if (mSoundEffectPlayer != null)
                mSoundEffectPlayer.ResetAndDeactivate();
        }

        #endregion
    }
}
