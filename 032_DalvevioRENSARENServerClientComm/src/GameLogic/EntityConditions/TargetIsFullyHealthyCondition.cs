using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    /// <summary>
    /// Condition to check if the target entity is fully healthy, meaning its status value is at maximum.
    /// </summary>
    public class TargetIsFullyHealthyCondition : AnEntityCondition
    {
        /// <summary>
        /// Evaluates whether the target entity is fully healthy based on its status value being at maximum.
        /// </summary>
        /// <param name="entityCalculationParameters">The parameters used for evaluation.</param>
        /// <returns>True if the target entity is fully healthy; otherwise, false.</returns>
        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            // Get the target entity
            Entity target = entityCalculationParameters.Target;

            // Check if the target entity has a health state component
            if (target != null && target.TryGetComponent(out HealthStateComponent hsc))
            {
                // The health state follows the agent's health status value
                int healthStatusId = GameLogicIDs.AgentStatusValues.Health;

                // Get the status value of the target entity
                var healthStatus = target.GetStatusValue(healthStatusId);

                // Check if the status value is at maximum
                return healthStatus != null && healthStatus.IsAtMaximum;
            }

            // Return false if the target entity does not have a health state component
            return false;
        }
    }
}
