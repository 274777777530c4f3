/*
 * Shared entity calculation that builds, for each entity, a
 * ChangeInteractiveObjectStateCalculationResult aiming at NewStateId. It uses the entity's
 * InteractiveObjectStateComponent, fetched through the entity system.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <inheritdoc cref="ASharedEntityCalculation" />
    /// <summary>
    /// Changes state of specified InteractiveObject
    /// </summary>
    public class ChangeInteractiveObjectStateCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Specifies id of the state that will comes to action
        /// </summary>
        public int NewStateId { get; set; }

        [UsedImplicitly]
        public ChangeInteractiveObjectStateCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            // The component is passed on as is; the result reads its CurrentState only when the
            // result is applied.
            InteractiveObjectStateComponent component =
                calculationParameters.EntitySystem.GetComponent<InteractiveObjectStateComponent>(entity);

            // Visible is always true here, so the result's visualization sets the old state's
            // visibility flag to false and the new state's flag to true.
            return new ChangeInteractiveObjectStateCalculationResult(entity, component, NewStateId, true);
        }
    }
}
