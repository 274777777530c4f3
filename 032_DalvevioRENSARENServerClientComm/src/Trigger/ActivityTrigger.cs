/*
 * Wraps an activity trigger definition so the trigger system can run one activity from a fixed
 * source on a single target. The phases, condition, activity context and optional own-team ID are
 * copied from the definition at construction. Activation first applies the own-team rule for the
 * own-group start-of-turn phase and then the definition's condition. Consuming the trigger hands
 * the stored activity and context to the activity system.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class ActivityTrigger : ATrigger
    {
        private readonly ICondition<RuntimeTriggerContext> mCondition;
        private readonly Entity mTarget;
        private readonly int mActivityId;
        private readonly IActivitySystem mActivitySystem;
        private readonly ITriggerActivityContext mActivityTriggerContext;
        private readonly Entity mSource;
        private readonly int? mOwnTeamId;

        public ActivityTrigger(ActivityTriggerDefinition activityTriggerDefinition, IActivitySystem activitySystem, Entity source, Entity target)
            : base(activityTriggerDefinition.Phases, activityTriggerDefinition)
        {
            mOwnTeamId = activityTriggerDefinition.OwnTeamId;
            mActivitySystem = activitySystem;
            mSource = source;
            mTarget = target;
            mActivityId = activityTriggerDefinition.Activity;
            mCondition = activityTriggerDefinition.Condition;
            mActivityTriggerContext = activityTriggerDefinition.ActivityContext;
        }

        /// <summary>
        /// During the own-group start-of-turn phase only triggers bound to a team may fire; in
        /// every other phase this check passes.
        /// </summary>
        protected override bool CanTriggerOwnTeamTurn(RuntimeTriggerContext context)
        {
            if(context.Parameters.TurnPhase == TurnPhase.SimulationStartTurnOwnGroup)
            {
                return mOwnTeamId != null;
            }
            return true;
        }

        protected override void InternalConsume(TriggerParameters triggerParameters)
        {
            // The target is passed as a one-element array; the source and context are the ones
            // fixed at construction.
            mActivitySystem.RunTriggerActivity(mActivityId, mActivityTriggerContext, mSource, new[] { mTarget });
        }

        public override bool CheckActivationConditions(RuntimeTriggerContext context)
        {
            // In the own-group start-of-turn phase the trigger stays inactive unless the current
            // group's ID equals the stored team ID; only after that is the definition's condition
            // consulted.
            if(context.Parameters.TurnPhase == TurnPhase.SimulationStartTurnOwnGroup)
            {
                if(context.Parameters.CurrentGroup.ID != mOwnTeamId)
                {
                    return false;
                }
            }

            return mCondition.IsFulfilledBy(context);
        }
    }
}
