using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    /// <summary>
    /// A trickshot specific calculation that moves the camera to a position while it can be interrupted.
    /// </summary>
    public class MoveCameraInterruptableToTargetPositionCalculation : ASourceCalculation, ICalculationResult
    {
        /// <summary>
        /// Set by ApplyTo and later read by CreateVisualizationItem, so ApplyTo must run first.
        /// Because this shared instance is the result itself, reusing the calculation overwrites
        /// the position.
        /// </summary>
        IntVector2D mTargetPosition;
        
        /// <summary>
        /// The border relative to the target position where the target position should be located after the move (null means center).
        /// </summary>
        public ScreenBorder Border { get; set; }
        
        /// <summary>
        /// A value indicating if the camera move can be interrupted by clicks.
        /// </summary>
        public bool IsInterruptable { get; set; }
        
        /// <summary>
        /// A value, indicating when the camera is no longer considered at the target (only when <see cref="IsInterruptable"/> is true
        /// </summary>
        public float EarlyExitDistance { get; set; } = 1f;
        
        [UsedImplicitly]
        public MoveCameraInterruptableToTargetPositionCalculation()
        {
        }

        /// <inheritdoc />
        public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Changes no logic state. Its only effect is the camera visualization.
            return LogicStateResult.Continue;
        }
        
        /// <inheritdoc />
        public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // The grid position is converted to a 2D camera target. Border null centres the camera
            // on it.
            return visualizationItemFactory.CreateCameraMoveToPositionVisualizationItem(new CameraTargetPosition(mTargetPosition.ToVector2D()), Border, IsInterruptable, EarlyExitDistance);
        }
        
        /// <inheritdoc />
        public override void ApplyTo(ActivityParameters activityContext)
        {
            mTargetPosition = activityContext.TargetPosition;
            // The calculation adds itself as its own result, through the cost-result channel.
            activityContext.ResultBuilder.AddSourceCostResult(this);
        }
    }
}
