/*
 * Base class for effects that a timeline runs on Unity components. The public Execute stores the
 * owning timeline, an optional debug-event wrapper, the cast parameters and the chosen controller.
 * Only then does it run the subclass's Execute, so all these fields are set before subclass code
 * reads them. Subclasses end by reporting to the owning timeline, either directly or through
 * FinishEffect, which reports at most once until ResetAndDeactivate clears Finished.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.Timelines.Debugging;
using Dalvevio.Unity.Timelines.Interfaces;
using Dalvevio.Unity.Timelines.Interfaces.Debugging;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public abstract class AVisualEffect : MonoBehaviour, IVisualEffect
    {
        [UsedImplicitly] public EffectTarget EffectTarget = EffectTarget.Target;

        [UsedImplicitly] protected IUnityEntityController TargetObjectController { get; private set; }

        [UsedImplicitly] protected ITimeline OwningTimeline;

        [UsedImplicitly] protected VisualEffectParameters VisualEffectParameters;

        /// <summary>
        /// Left null when the owning timeline has no debug stream, so subclasses must check it
        /// before adding events.
        /// </summary>
        protected VisualEffectDebugEvents DebugEvents;

        protected bool Finished { get; private set; }

        protected abstract void Execute();

        /// <summary>
        /// The steps run in this order because the subclass Execute reads OwningTimeline,
        /// VisualEffectParameters and TargetObjectController.
        /// </summary>
        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            OwningTimeline = owningTimeline;

            if (OwningTimeline.DebugEvents != null)
            {
                DebugEvents = new VisualEffectDebugEvents(OwningTimeline);
            }

            // The environment object must be a VisualEffectParameters; any other non-null type
            // throws InvalidCastException here.
            VisualEffectParameters = (VisualEffectParameters)programmingEnvironment;

            // EffectTarget.Target selects the Source controller and any other value selects
            // Target. Subclasses that read the opposite party therefore aim from this controller
            // toward it.
            TargetObjectController = EffectTarget == EffectTarget.Target ? VisualEffectParameters.Source : VisualEffectParameters.Target;

            Execute();
        }

        public virtual void ResetAndDeactivate()
        {
            Finished = false;
        }

        public override string ToString()
        {
            return $"VisualEffect: {name}";
        }

        /// <summary>
        /// Finished turns repeated calls into no-ops, so the timeline gets one EffectFinished per
        /// run until ResetAndDeactivate.
        /// </summary>
        public virtual void FinishEffect()
        {
            if(Finished)
                return;

            Finished = true;

            if (OwningTimeline != null)
            {
                OwningTimeline.EffectFinished(this);
            }
            else
            {
                Debug.LogError("OwningTimeline is already destroyed!");
            }
        }

        public class VisualEffectDebugEvents
        {
            private readonly DebugEventStream mDebugEvents;

            public VisualEffectDebugEvents(ITimeline owningTimeline)
            {
                // Requires the timeline's debug stream to be a DebugEventStream; any other type
                // throws InvalidCastException.
                mDebugEvents = (DebugEventStream)owningTimeline.DebugEvents;
            }

            public void Add(IDebugEvent @event)
            {
                mDebugEvents.Add(@event);
            }
        }
    }
}
