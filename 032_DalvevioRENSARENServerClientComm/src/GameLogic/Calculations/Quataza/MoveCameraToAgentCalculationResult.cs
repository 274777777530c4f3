/*
 * Chooses the camera visualization item for a movement type; no logic state is changed here, and
 * the constructor only stores the arguments for that choice.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class MoveCameraToAgentCalculationResult : ACalculationResult {
        private readonly IScreenBorder mBorder;
        private readonly bool mIsInterruptable;
        /// <summary>
        /// Used only for MoveTo.
        /// </summary>
        private readonly float mEarlyExitDistance;
        /// <summary>
        /// Source and target world positions are used only by the two fit types.
        /// </summary>
        private readonly Vector3D mSourcePosition;
        private readonly Vector3D mTargetPosition;
        private readonly CameraMovementType mMovementType;

        public MoveCameraToAgentCalculationResult(Entity target, Vector3D sourcePosition, Vector3D targetPosition,
            CameraMovementType movementType, IScreenBorder border, bool isInterruptable,
            float earlyExitDistance) : base(target) {
            mSourcePosition = sourcePosition;
            mTargetPosition = targetPosition;
            mMovementType = movementType;
            mBorder = border;
            mIsInterruptable = isInterruptable;
            mEarlyExitDistance = earlyExitDistance;
        }

        public override IVisualizationItem CreateVisualizationItem(
            IVisualizationItemFactory visualizationItemFactory) {
            // Follow uses only Target; MoveTo adds the border, interruptibility and early-exit
            // distance; both fit types pass the two positions, the border and the movement type
            // itself. Any other movement type yields null.
            switch (mMovementType) {
                case CameraMovementType.Follow:
                    return visualizationItemFactory.CreateCameraMoveToAndFollowTargetVisualizationItem(Target);
                case CameraMovementType.MoveTo:
                    return visualizationItemFactory.CreateCameraMoveToTargetVisualizationItem(Target, mBorder,
                        mIsInterruptable, mEarlyExitDistance);
                case CameraMovementType.FitOrTarget:
                case CameraMovementType.FitOrSource:
                    return visualizationItemFactory.CreateCameraFitPositionsIntoFrustumVisualizationItem(
                        mSourcePosition, mTargetPosition, mBorder, mMovementType);
            }

            return null;
        }
    }
}
