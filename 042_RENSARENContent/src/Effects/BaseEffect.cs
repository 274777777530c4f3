using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.TechArt;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    /// <summary>
    /// Base of the content effects: Execute takes the timeline and its VisualActivityParameters,
    /// looks up the source's and the main target's objects and anchor points, marks the effect
    /// active and then calls EffectExecute. The effect stays active until Finish or
    /// ResetAndDeactivate.
    /// </summary>
    public abstract class BaseEffect : MonoBehaviour, IVisualEffect
    {
        /// <summary>
        /// True from Execute until the effect finishes or is reset; Update loops of the effects
        /// run only while it is set.
        /// </summary>
        protected bool bActive;

        protected ITimeline OwningTimeline;

        protected VisualActivityParameters Environment;

        /// <summary>
        /// Object of the acting entity; null when the parameters have no source.
        /// </summary>
        protected GameObject Source;

        /// <summary>
        /// Object of the main target; null when the parameters have no main target.
        /// </summary>
        protected GameObject Target;

        protected ITimelineEntity MainTarget;

        /// <summary>
        /// Anchor points on Source and Target; null when the object has none.
        /// </summary>
        protected CharacterAnchorPoints SourceAnchors;

        protected CharacterAnchorPoints TargetAnchors;

        /// <summary>
        /// The filter group that picks the effect's targets, for effects that use the filtering
        /// system.
        /// </summary>
        public FilterGroup FilterGroup;

        /// <summary>
        /// The entities FilterGroup picks from the environment; empty without a group. The group
        /// is evaluated once per environment, which keeps the result.
        /// </summary>
        protected IEnumerable<ITimelineEntity> FilteredTargets
        {
            get
            {
                if (FilterGroup == null)
                    return Enumerable.Empty<ITimelineEntity>();

                FilterManagment.ProcessFilterGroup(FilterGroup, Environment);
                return Environment.GetAgentsById(Environment.FilteredTargets[FilterGroup]);
            }
        }

        protected abstract void EffectExecute();

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            OwningTimeline = owningTimeline;
            // The environment must be a VisualActivityParameters; any other type throws here.
            Environment = programmingEnvironment.ToParameters();

            MainTarget = Environment.MainTarget;
            Source = Environment.Source != null ? Environment.Source.GameObject : null;
            Target = MainTarget != null ? MainTarget.GameObject : null;
            SourceAnchors = Source != null ? Source.GetComponent<CharacterAnchorPoints>() : null;
            TargetAnchors = Target != null ? Target.GetComponent<CharacterAnchorPoints>() : null;

            bActive = true;
            EffectExecute();
        }

        /// <summary>
        /// Ends the effect and reports it finished to the owning timeline.
        /// </summary>
        protected virtual void Finish()
        {
            bActive = false;
            OwningTimeline.EffectFinished(this);
        }

        /// <summary>
        /// Lets a component that the effect hands its work to (the butcher's harpoon) end it.
        /// </summary>
        internal void FinishFromHelper()
        {
            Finish();
        }

        public virtual void ResetAndDeactivate()
        {
            bActive = false;
        }
    }
}
