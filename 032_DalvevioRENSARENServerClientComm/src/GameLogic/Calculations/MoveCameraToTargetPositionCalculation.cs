/*
 * Produces the results that pan the camera from the source agent to the activity's target cell
 * rather than to the entity being processed. Per entity it may emit a wait result first, then one
 * camera-move result with world-space points converted from grid cells on the runtime grid. When
 * the trigger context has a numeric Value, it overrides the configured movement type.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using ReSharper = Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class MoveCameraToTargetPositionCalculation : ASharedEntityCalculation
    {
        public float WaitBeforeMove { get; set; }

        public bool IsInterruptable { get; set; }

        /// <summary>
        /// Has no initializer, so it starts at 0, unlike the agent variant's default of 1.
        /// </summary>
        public float EarlyExitDistance { get; set; }

        /// <summary>
        /// True takes OriginalTargetPosition as the end cell; false takes the current
        /// TargetPosition.
        /// </summary>
        public bool UseOriginalTargetPosition { get; set; }

        public CameraMovementType MovementType { get; set; }

        public ScreenBorder Border { get; set; }

        [ReSharper.UsedImplicitly]
        public MoveCameraToTargetPositionCalculation()
        {
        }

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            var traits = calculationParameters.SourceWorkspace.TriggerActivityContext;

            // A numeric Value in the trigger context overrides MovementType for this call only;
            // the property keeps the configured type.
            var movementType = MovementType;
            if (traits.HasNumber(TriggerActivity.ContextEntries.Value))
            {
                var value = traits.GetNumberAsInt(TriggerActivity.ContextEntries.Value);
                movementType = (CameraMovementType) value;
            }

            // Any positive delay is emitted as a wait result ahead of the move; zero or a negative
            // delay skips it.
            if (WaitBeforeMove > 0)
            {
                yield return new WaitForSecondsCalculationResult(entity, WaitBeforeMove);
            }

            var worldTargetPosition = LosWorldPosition.PositionToVector3D(UseOriginalTargetPosition ? calculationParameters.OriginalTargetPosition : calculationParameters.TargetPosition, calculationParameters.GameworldInstance.RuntimeGrid);
            var worldSourcePosition = LosWorldPosition.PositionToVector3D(calculationParameters.Source.GetAgentGridPosition(), calculationParameters.GameworldInstance.RuntimeGrid);

            // Reuses the agent move result type, so the two calculations differ only in how the
            // end point is chosen.
            yield return new MoveCameraToAgentCalculationResult(entity, worldSourcePosition, worldTargetPosition, movementType, Border, IsInterruptable, EarlyExitDistance);
        }
    }
}
