/*
 * Starts a momentary animation parameter on the source, on the source's core, or on filtered
 * targets. It reports finished once every transition it started has called back. A target must
 * have a mecanim manager, must not be the source, and must be among the agent IDs returned for
 * VisualizationHint. Each ProcessTarget raises a counter and hands the manager a transition whose
 * callback lowers it again. The effect finishes when the counter reaches zero, or at once when
 * nothing was started.
 */
namespace RENSAREN.Content.Effects
{
    using System;
    using System.Linq;

    using Dalvevio.Core.Compatibility;
    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Dalvevio.Core.Compatibility.Functional;
    using Dalvevio.Unity.Timelines.Interfaces;

    using Core.Compability.Logging;

    using RENSAREN.UnityCommons.Effects;
    using RENSAREN.UnityCommons.Interfaces.Animation;
    using RENSAREN.UnityCommons.Interfaces.Visualization;

    using UnityEngine;

    [UsedImplicitly]
    public class PlayAnimationClipEffect : MonoBehaviour, IVisualEffect
    {
        public string IntentComment;

        [UsedImplicitly]
        public int AnimationId;

        [UsedImplicitly]
        public string AnimationType;

        [UsedImplicitly]
        public string VisualizationHint = "AllEntities";

        [UsedImplicitly]
        public EffectTargetType EffectTargetType;

        /// <summary>
        /// The number of started transitions whose callback has not yet arrived.
        /// </summary>
        private int mCount;

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            VisualActivityParameters envParams = (VisualActivityParameters) programmingEnvironment;

            // Without a source there is nothing to animate or filter against, so the effect
            // finishes immediately.
            if(envParams.Source == null)
            {
                owningTimeline.EffectFinished(this);
                return;
            }

            var queryForAgentIdsWithHint = envParams.QueryForAgentIdsWithHint(this.VisualizationHint);
            // The target filter runs eagerly for every target type, even when only the source or
            // its core will be animated.
            var targets = envParams.Targets.Where(
                t => (t.MecanimManager != null) &&
                     (t.ID != envParams.Source.ID) &&
                     queryForAgentIdsWithHint.ContainsAotCompatible(t.ID)).ToArray();

            switch(this.EffectTargetType)
            {
                case EffectTargetType.Source:
                    this.ProcessTarget(owningTimeline, envParams.Source);
                    break;

                case EffectTargetType.Target:

                    if(targets.Length == 0)
                    {
                        Logger.Warning("No Target in {0}, ending effect now!", this.GetType().Name);
                        this.OnFinished(owningTimeline);
                        break;
                    }
                    // Example: three targets raise the counter to 3, and the third callback to
                    // arrive finishes the effect.
                    targets.Apply(target => this.ProcessTarget(owningTimeline, target));
                    break;

                // A missing core starts nothing, so the effect finishes right away.
                case EffectTargetType.SourceCore:
                    ITimelineEntity core = envParams.GetCoreForTimelineEntity(envParams.Source);
                    if(core != null)
                        this.ProcessTarget(owningTimeline, core);
                    else
                        this.OnFinished(owningTimeline);
                    break;

                default:
                    // Any target type not listed above throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ProcessTarget(ITimeline owningTimeline, ITimelineEntity source)
        {
            this.mCount += 1;

            var mecanimManager                 = source.MecanimManager;
            // The AnimationType entry of the manager supplies a setter for AnimationId.
            IAnimationParameterSetter parameter = mecanimManager[this.AnimationType].GetMomentarySetter(this.AnimationId);

            var transition = mecanimManager.TransitionFactory.CreateAnimationTransition(parameter,
                                                                                        () => this.OnPartialFinish(
                                                                                            owningTimeline),
                                                                                        false);

            // Hands the transition to the target's manager; its callback runs OnPartialFinish.
            mecanimManager.SetNewTransition(transition);
        }

        private void OnPartialFinish(ITimeline owningTimeLine)
        {
            this.mCount -= 1;

            // The effect finishes only when the last outstanding transition reports.
            if(this.mCount != 0)
                return;

            this.OnFinished(owningTimeLine);
        }

        private void OnFinished(ITimeline owningTimeline)
        {
            owningTimeline.EffectFinished(this);
        }

        public void ResetAndDeactivate()
        {
        }
    }
}
