/*
 * Condition that holds when a status value on the gameworld's environment entity passes a
 * threshold, using the comparison given at construction. The status value id and threshold can be
 * changed after construction, while the comparison stays fixed. Each check reads the current
 * values.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class GameworldStatusValueTriggerCondition : ATriggerCondition
    {
        private readonly StatusValueThresholdComparison mComparison;

        public int StatusValueId { get; set; }

        public int StatusValueThreshold { get; set; }

        public GameworldStatusValueTriggerCondition(int statusValueId, int threshold, StatusValueThresholdComparison comparison)
        {
            this.mComparison = comparison;
            this.StatusValueId = statusValueId;
            this.StatusValueThreshold = threshold;
        }

        public override bool IsFulfilledBy(RuntimeTriggerContext context)
        {
            Entity gameworldEntity = context.Parameters.GameworldInstance.EnvironmentEntity;
            return gameworldEntity.CheckStatusValueThreshold(StatusValueId, StatusValueThreshold, mComparison);
        }
    }
}
