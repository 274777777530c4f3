/*
 * Holds five source conditions that test either the source or the entity picked for targeting. The
 * two generic state checks compare a StateComponent's current state id with StateId: the source
 * version falls back to the trigger context when StateId is negative, and the target version does
 * not. The other three test concealment, detection by the source's team, and nothing beyond those.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class SourceIsInStateCondition<T> : ASourceCondition, IBaseCondition
        where T : StateComponent
    {
        /// <summary>
        /// The default of -1 marks the value as not configured; any negative value triggers the
        /// fallback below.
        /// </summary>
        public int StateId { get; set; } = -1;

        [UsedImplicitly]
        public SourceIsInStateCondition()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            // A negative StateId means none was configured, so it is read from the trigger
            // context. The value is kept local, so every call on this instance reads it afresh.
            int stateId = StateId;
            if (stateId < 0)
            {
                stateId = context.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.StateId);
            }

            // Checks every component of type T on the source, so one matching component is enough;
            // a component with no current state never matches.
            return context.Source.GetComponents<T>().Any(c => c.CurrentState != null && c.CurrentState.Id == stateId);
        }
    }

    public class TargetIsConcealedOverSourceCondition : ASourceCondition
    {

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            // Passes the entity for target selection first and the source second, and returns
            // whatever the concealment system reports for that pair.
            return context.GameworldInstance.ConcealmentSystem.IsConcealed(context.EntityForTargetSelection, context.Source);
        }
    }

    public class TargetIsDetectedNearByTeamSourceCondition : ASourceCondition
    {
        /// <summary>
        /// When false, the source's own detection is ignored and only teammates count. The default
        /// of true lets the source itself detect the target.
        /// </summary>
        public bool includeSelf { get; set; } = true;

        [UsedImplicitly]
        public TargetIsDetectedNearByTeamSourceCondition()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            if (context.EntityForTargetSelection == null)
            {
                return false;
            }

            // A source without a TeamComponent fails, even if the source could see the target
            // itself.
            if (context.Source.TryGetComponent(out TeamComponent sourceTeamComponent))
            {
                foreach (var detectingMember in sourceTeamComponent.Team.Members.Where(a => a.HasComponent<DetectionComponent>()))
                {
                    if (detectingMember.Equals(context.Source) && includeSelf == false)
                        continue;
                    DetectionComponent detectionComponent = detectingMember.GetComponent<DetectionComponent>();
                    // Only VisibleAgentsNearWithoutSquadSight is consulted, and the first member
                    // whose set contains the target ends the search with true.
                    if (detectionComponent.VisibleAgentsNearWithoutSquadSight.Contains(context.EntityForTargetSelection))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    public class TargetIsInStateCondition<T> : ASourceCondition
        where T : StateComponent
    {
        /// <summary>
        /// Compared as set. Unlike the source variant there is no trigger-context fallback, so the
        /// default of -1 matches only a state whose id is -1.
        /// </summary>
        public int StateId { get; set; } = -1;

        [UsedImplicitly]
        public TargetIsInStateCondition()
        {
        }

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            if (context.EntityForTargetSelection == null)
            {
                return false;
            }

            // Only the component that TryGetComponent yields is checked, and a null current state
            // fails.
            return context.EntityForTargetSelection.TryGetComponent(out T stateComponent) && stateComponent.CurrentState != null && stateComponent.CurrentState.Id == StateId;
        }
    }
}
