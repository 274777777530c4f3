/*
 * Plays an animation on a set of timeline entities and tells the owning timeline once every
 * transition it started has called back. EffectExecute picks the targets and passes each one to
 * PlayAnim, which installs a transition and increments mCount; each transition's callback
 * decrements it. Update polls until the count is back at zero after execution and then reports
 * completion, with mDone keeping that to once per run. ResetAndDeactivate bumps mGeneration so
 * that callbacks from transitions started before the reset no longer touch the count.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Interfaces.Animation;
using RENSAREN.UnityCommons.Interfaces.Visualization;

namespace RENSAREN.Content.Effects
{
    public class AnimationStateChangeEffect : BaseEffect
    {
        [UsedImplicitly]
        public int AnimationId;

        [UsedImplicitly]
        public string VisualizationHint = "AllEntities";

        [UsedImplicitly]
        public string AnimationType;

        [UsedImplicitly]
        public EffectTargetType EffectTargetType;

        [UsedImplicitly]
        public bool FinishesTimeline;

        public bool UseNewFilteringSystem;


        private int mCount;
        private bool mFinished;
        private bool mDone;
        private int mGeneration;

        protected override void EffectExecute()
        {
            var queryForAgentIdsWithHint = Environment.QueryForAgentIdsWithHint(VisualizationHint);

            // For Target, the legacy path keeps every environment target except the source whose
            // ID is among the agents matching VisualizationHint; for any other type it uses only
            // the source.
            var targets = UseNewFilteringSystem
                ? FilteredTargets
                : (EffectTargetType == EffectTargetType.Target
                    ? Environment.Targets.Where(
                        t =>
                            (t.ID != Environment.Source.ID &&
                             queryForAgentIdsWithHint.ContainsAotCompatible(t.ID))).ToArray()
                    : new[] { Environment.Source});

            targets.Apply(PlayAnim);

            mFinished = true;
            mDone = false;
        }

        private void PlayAnim(ITimelineEntity target)
        {
            IMecanimManager manager = target.MecanimManager;
            IAnimationParameterSetter setter = manager[AnimationType].GetPersistentSetter(AnimationId);
            // Captured by value so the callback compares against the generation that was current
            // when the transition started; after a reset the values differ and a late callback
            // leaves mCount alone.
            int generation = mGeneration;
            manager.SetNewTransition(
                manager.TransitionFactory.CreateAnimationTransition(setter, () => { if (generation == mGeneration) mCount--; }, false)
                );
            mCount++;
        }

        public void Update()
        {
            // Needs EffectExecute to have run (mFinished) and every counted transition to have
            // called back; mDone is set first so the timeline is notified once.
            if (mCount == 0 && mFinished && !mDone)
            {
                mDone = true;

                OwningTimeline.EffectFinished(this);
                if (FinishesTimeline)
                    OwningTimeline.Finished();
            }
        }

        public override void ResetAndDeactivate()
        {
            mDone = false;
            mFinished = false;
            mCount = 0;
            mGeneration++;
        }
    }
}
