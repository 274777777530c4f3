using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    /// <summary>
    /// Condition to check if the target entity has a specific status value.
    /// </summary>
    public class HasStatusValueCondition : AnEntityCondition
    {
        /// <summary>
        /// Gets or sets the status value ID to check for.
        /// </summary>
        public int StatusValueId { get; set; }

        [UsedImplicitly]
        public HasStatusValueCondition()
        {
        }

        /// <summary>
        /// Evaluates whether the target entity has the specified status value.
        /// </summary>
        /// <param name="context">The parameters used for evaluation.</param>
        /// <returns>True if the target entity has the specified status value; otherwise, false.</returns>
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            // The target is not null-checked here, unlike the health conditions.
            return context.Target.HasStatusValue(StatusValueId);
        }
    }
}
