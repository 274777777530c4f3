/*
 * Sets the parameters' target position to the target entity's agent grid position and records no
 * result of its own.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {

    public class SetTargetPositionToPositionOfTargetEntityCalculation : AnEntityCalculation {

        // --- IEntityCalculation implementation

        public override void ApplyTo(EntityCalculationParameters parameters) {
            parameters.TargetPosition = parameters.Target.GetAgentGridPosition();
        }
    }
}
