/*
 * Moves the game camera to a target position, unless that position is already inside a screen
 * border. The constructor stores the controller, the target, the border and the move options, and
 * builds a CameraTargetPositionVerifyer on the same controller. Execute asks the verifyer for a
 * corrected desired position, checks whether it is visible, and only then starts a move whose
 * completion is reported through the item's finish callback.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class CameraMoveToPositionVisualizationItem : AVisualizationItem
    {
        private const float CAMERA_EARLY_EXIT_DISTANCE = 6f;

        private readonly IScreenBorder mScreenBorder;
	    private readonly bool mIsInterruptible;
        private readonly float mEarlyExitDistance;
        private readonly CameraTargetPosition mTargetPosition;
        private readonly IUnityCameraController mUnityCameraController;
        private readonly CameraTargetPositionVerifyer mVerifyer;
		
        public CameraMoveToPositionVisualizationItem(IUnityCameraController unityCameraController, CameraTargetPosition targetPosition, IScreenBorder border, bool isInterruptible, float earlyExitDistance = CAMERA_EARLY_EXIT_DISTANCE)
        {
            mUnityCameraController = unityCameraController;
            mTargetPosition = targetPosition;
            mVerifyer = new CameraTargetPositionVerifyer(mUnityCameraController);
            mScreenBorder = border;
            mIsInterruptible = isInterruptible;
            mEarlyExitDistance = earlyExitDistance;
            // A null border falls back to ScreenBorder.CLOSE_TARGETS, so Execute can read the
            // border without a null check.
            if (mScreenBorder == null)
            {
                mScreenBorder = ScreenBorder.CLOSE_TARGETS;
            }
        }

        public override void Execute()
        {
            Vector2D desiredPosition = mVerifyer.CalcDesiredPosition(mTargetPosition, mScreenBorder);
            // ALWAYS_MOVE skips the visibility test, so the camera moves even when the position is
            // already on screen. Any other border returns early when the position is visible, and
            // no move is started.
            if (mScreenBorder != ScreenBorder.ALWAYS_MOVE && mVerifyer.IsWorldPositionVisible(desiredPosition, mScreenBorder))
            {
                return;
            }
            var target = new Vector2(desiredPosition.X,desiredPosition.Y);
            // The last argument is the early-exit distance, 6 by default, handed on unchanged to
            // MoveToTarget.
            mUnityCameraController.MoveToTarget(target, GameCameraUnityComponent.CameraConfiguration.PositionTransitionTime, mIsInterruptible, GetFinishCallback(), mEarlyExitDistance);
        }
    }
}
