using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    /// <summary>
    /// Move the camera to the position calculated by the group of calculation targets
    /// </summary>
    public class TrickshotMoveCameraToFitTargetsPositionCalculation : ASourceCalculation
    {
        /// <summary>
        /// Delay to wait before camera move starts.
        /// </summary>
        public float WaitBeforeMove { get; set; }

        /// <summary>
        /// A value indicating if the camera move can be interrupted by clicks.
        /// </summary>
        public bool IsInterruptable { get; set; }

        /// <summary>
        /// A value, indicating when the camera is no longer considered at the target (only when <see cref="IsInterruptable"/> is true
        /// </summary>
        public float EarlyExitDistance { get; set; }
        
        /// <summary>
        /// The type, how the movement from the current position towards the target position should be handled.
        /// </summary>
        public CameraMovementType MovementType { get; set; }
        
        /// <summary>
        /// The border relative to the target position where the target position should be located after the move (null means center).
        /// </summary>
        public ScreenBorder Border { get; set; }
        
        /// <summary>
        /// Public parameterless constructor, kept for serialization and reflection use.
        /// </summary>
        [UsedImplicitly]
        public TrickshotMoveCameraToFitTargetsPositionCalculation()
        {
        }

        /// <inheritdoc />
        public override void ApplyTo(ActivityParameters activityParameters)
        {
            ITriggerActivityContext triggerActivityContext = activityParameters.SourceWorkspace.TriggerActivityContext;
            // A movement type supplied in the trigger context overrides the configured one for
            // this call only; the property keeps the configured type for later calls.
            CameraMovementType movementType = MovementType;
            if (triggerActivityContext.HasNumber(TriggerActivity.ContextEntries.Value))
            {
                // Override the MovementType.
                int cameraMovementTypeNumber = triggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.Value);
                // The number is cast without range checking, so any integer becomes a
                // CameraMovementType value.
                movementType = (CameraMovementType)cameraMovementTypeNumber;
            }
            
            // The wait is queued ahead of the camera move, so it plays first. A zero or negative
            // wait adds no result.
            if (WaitBeforeMove > 0f)
            {
                activityParameters.ResultBuilder.AddSourceResult(
                    new WaitForSecondsCalculationResult(activityParameters.Source, WaitBeforeMove));
            }
            
            var targetEntities = activityParameters.TargetWorkspaces.GetTargets().ToList();
            Vector3D targetPosition;
            // With no targets, the camera aims at the activity's target position instead of a
            // group average.
            if (targetEntities.Count == 0)
            {
                targetPosition = LosWorldPosition.PositionToVector3D(activityParameters.TargetPosition, activityParameters.GameworldInstance.RuntimeGrid);
            }
            else
            {
                IntVector2D target = CalculateTargetPosition(targetEntities);
                targetPosition = LosWorldPosition.PositionToVector3D(target, activityParameters.GameworldInstance.RuntimeGrid);
            }
            // The camera move starts from the source agent's grid position.
            Vector3D sourcePosition = LosWorldPosition.PositionToVector3D(activityParameters.Source.GetAgentGridPosition(), activityParameters.GameworldInstance.RuntimeGrid);

            // Move the camera from the source towards the target position.
            activityParameters.ResultBuilder.AddSourceResult(new MoveCameraToAgentCalculationResult(activityParameters.Source, sourcePosition, targetPosition, movementType, Border, IsInterruptable, EarlyExitDistance));
        }

        /// <summary>
        /// Calculates the target position fo the trickshot outcome.
        /// </summary>
        /// <param name="targets">The targets for the activity.</param>
        /// <returns>The target position as <see cref="IntVector2D"/></returns>
        private IntVector2D CalculateTargetPosition(List<Entity> targets)
        {
            // Sums the grid positions of all targets and divides by the count to get their centre.
            // For (2,4) and (5,8) the sum is (7,12), and dividing by 2 gives (3,6) if IntVector2D
            // division truncates. The caller ensures the list is never empty, so the division
            // cannot be by zero.
            IntVector2D centre = IntVector2D.Zero;
            foreach (Entity target in targets)
            {
                centre += target.GetAgentGridPosition();
            }

            centre /= targets.Count;

            return centre;
        }
    }
}
