/*
 * Runs an inner entity condition against the executing entity instead of the target. It accepts
 * either activity parameters or existing entity calculation parameters, so the same instance can
 * sit in both source-condition and entity-condition lists.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class CheckExecutingEntityCondition : ASourceCondition, IBaseCondition, IEntityCondition
    {
        public AnEntityCondition InnerCondition { get; set; }

        public override bool IsFulfilledBy(ActivityParameters activityParameters)
        {
            Entity executingEntity = activityParameters.ExecutingEntity;
            // A missing executing entity yields false before the inner condition is consulted.
            if (executingEntity == null)
            {
                return false;
            }

            // A missing inner condition also yields false, without any logging.
            if (InnerCondition == null)
            {
                return false;
            }

            return InnerCondition.IsFulfilledBy(new EntityCalculationParameters(executingEntity, activityParameters));
        }

        public bool IsFulfilledBy(EntityCalculationParameters parameters)
        {
            Entity executingEntity = parameters.ExecutingEntity;
            if (executingEntity == null)
            {
                return false;
            }

            if (InnerCondition == null)
            {
                return false;
            }

            // Rebuilds the parameters around the executing entity, taking the rest of the context
            // from the incoming entity parameters.
            return InnerCondition.IsFulfilledBy(new EntityCalculationParameters(executingEntity, parameters));
        }
    }
}
