/*
 * Produces the results that pan the camera from the source agent to each affected entity's grid
 * cell. For every entity handed in, it may first emit a wait result. It then emits one camera-move
 * result holding world-space start and end points, converted from grid cells on the runtime grid.
 * The movement type comes from configuration unless the trigger context supplies a numeric Value.
 * An entity without a valid grid position falls back to the source's own cell.
 */
#region

using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using Debug = UnityEngine.Debug;
using ReSharper = Dalvevio.Core.Compatibility.Annotations.ReSharper;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class MoveCameraToAgentCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Passed to the move result unchanged; it defaults to 1 here, while the target-position
        /// calculation starts it at 0.
        /// </summary>
        public float EarlyExitDistance { get; set; } = 1;

        public float WaitBeforeMove { get; set; }

        public bool IsInterruptable { get; set; }

        public CameraMovementType MovementType { get; set; }

        public ScreenBorder Border { get; set; }

        [ReSharper.UsedImplicitly]
        public MoveCameraToAgentCalculation()
        {
        }

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            var traits = calculationParameters.SourceWorkspace.TriggerActivityContext;

            // A numeric Value in the trigger context overrides the configured MovementType for
            // this call only; the property keeps the configured type for later calls.
            var movementType = MovementType;
            if (traits.HasNumber(TriggerActivity.ContextEntries.Value))
            {
                var value = traits.GetNumberAsInt(TriggerActivity.ContextEntries.Value);
                // C# accepts any int in this cast, so the context number reaches the result as is,
                // even if it names no declared movement type.
                movementType = (CameraMovementType)value;
            }

            // Only a positive delay adds a wait result: with WaitBeforeMove 0.5 the sequence is
            // wait, then move, while 0 or less yields just the move.
            if (WaitBeforeMove > 0)
            {
                yield return new WaitForSecondsCalculationResult(entity, WaitBeforeMove);
            }

            var targetPosition = entity.GetAgentGridPosition();

            // Falls back to the source cell so a move is still emitted; the camera then targets
            // the cell it starts from.
            if (targetPosition == IntVector2D.InvalidVector)
            {
                Debug.LogError("Position out of grid");

                targetPosition = calculationParameters.Source.GetAgentGridPosition();
            }

            var worldTargetPosition = LosWorldPosition.PositionToVector3D(targetPosition, calculationParameters.GameworldInstance.RuntimeGrid);
            var worldSourcePosition = LosWorldPosition.PositionToVector3D(calculationParameters.Source.GetAgentGridPosition(), calculationParameters.GameworldInstance.RuntimeGrid);

            yield return new MoveCameraToAgentCalculationResult(entity, worldSourcePosition, worldTargetPosition, movementType, Border, IsInterruptable, EarlyExitDistance);
        }
    }
}
