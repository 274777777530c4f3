/*
 * Asks the locomotion system for a movement path from the source to the target position, using the
 * configured locomotion parameters and truncation setting. It stores both the path and those
 * parameters in the source's workspace for later steps.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class MovementPathCalculation : ASourceCalculation {
        public bool AllowTruncatedPathes { get; set; }
        public LocomotionParameters Parameters { get; set; }

        [UsedImplicitly]
        public MovementPathCalculation() {

        }

        public override void ApplyTo(ActivityParameters context) {
            var value = context.GameworldInstance.LocomotionSystem.GetMovementPath(context.Source, context.TargetPosition, Parameters, AllowTruncatedPathes);

            // The parameters are stored beside the path, so readers of the workspace know which
            // settings produced it.
            context.SourceWorkspace.UsedLocomotionParameters = Parameters;
            context.SourceWorkspace.MovementPath = value;
        }
    }
}
