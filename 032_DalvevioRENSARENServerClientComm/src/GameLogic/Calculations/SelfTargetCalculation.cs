/*
 * Makes the acting entity its own target: ApplyTo sets the target position to the source's grid
 * position and sets PositionalMiss on the workspace, adding no result to the builder.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class SelfTargetCalculation : ASourceCalculation {

        public override void ApplyTo(ActivityParameters parameters) {
            SourceCalculationWorkspace workspace = parameters.SourceWorkspace;
            IntVector2D position = parameters.Source.GetAgentGridPosition();
            parameters.TargetPosition = position;
            workspace.PositionalMiss = true;
        }

    }
}
