/*
 * Visualization step that asks the camera controller to find a view framing both a source and a
 * target world position. It uses the configured position transition time and finishes when the
 * controller calls back.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class CameraFitPositionsIntoFrustumVisualizationItem : AVisualizationItem
    {
        private readonly IUnityCameraController mUnityCameraController;
        private readonly Vector3 mTargetPosition;
        private readonly Vector3 mSourcePosition;
        private bool mIsInterruptable;
        private IScreenBorder mScreenBorder;
        private readonly CameraMovementType mMovementType;
        private IUnityEntityController mTarget;
        private IUnityEntityController mSource;
        private CameraTargetPositionVerifyer mVerifyer;

        public CameraFitPositionsIntoFrustumVisualizationItem(
            IUnityCameraController unityCameraController,
            Vector3 sourcePosition,
            Vector3 targetPosition,
            IScreenBorder border,
            CameraMovementType movementType)
        {
            mTargetPosition = targetPosition;
            mSourcePosition = sourcePosition;

            mUnityCameraController = unityCameraController;
            // The move is always requested as non-interruptible, because this field is never
            // changed after construction.
            mIsInterruptable = false;
            mVerifyer = new CameraTargetPositionVerifyer(mUnityCameraController);

            mTarget = null;
            mSource = null;

            mScreenBorder = border;
            mMovementType = movementType;

            // A null border falls back to CLOSE_TARGETS.
            if (mScreenBorder == null)
            {
                mScreenBorder = ScreenBorder.CLOSE_TARGETS;
            }
        }

        public override void Execute()
        {
            // The finish callback is handed straight to the controller, so this item completes
            // when the camera transition ends.
            mUnityCameraController.FindFittingFrustum(mSourcePosition, mTargetPosition, mMovementType, GameCameraUnityComponent.CameraConfiguration.PositionTransitionTime, mIsInterruptable, GetFinishCallback());
        }
    }
}
