/*
 * Visualization step that turns and moves the camera to a target position and yaw.
 * CameraTargetPositionVerifyer first works out the desired 2D point under a screen border; if that
 * point is already visible, the camera stays put. Otherwise it starts a rotation to the requested
 * Y angle and a move to the point together, and completion follows the move.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;


namespace RENSAREN.Client.Visualization.Storyboards {
    public class CameraMoveToPositionAndRotationVisualizationItem : AVisualizationItem {
        /// <summary>
        /// Default early-exit distance that is passed to the controller for the move.
        /// </summary>
        private const float CAMERA_EARLY_EXIT_DISTANCE = 6f;

        private readonly CameraTargetPosition mTargetPosition;
        private readonly IScreenBorder mScreenBorder;
        private readonly float mEarlyExitDistance;
        private readonly bool mIsInterruptible;
        private readonly IUnityCameraController mUnityCameraController;
        private readonly Vector3D mOrientation;
        private readonly CameraTargetPositionVerifyer mVerifyer;

        public CameraMoveToPositionAndRotationVisualizationItem(
            IUnityCameraController unityCameraController,
            Vector3D orientation, 
            CameraTargetPosition targetPosition,
            IScreenBorder border,
            bool isInterruptible,
            float earlyExitDistance = CAMERA_EARLY_EXIT_DISTANCE) {
            mUnityCameraController = unityCameraController;
            mOrientation = orientation;
            mTargetPosition = targetPosition;
            mVerifyer = new CameraTargetPositionVerifyer(mUnityCameraController);
            mScreenBorder = border;
            mIsInterruptible = isInterruptible;
            mEarlyExitDistance = earlyExitDistance;

            if(mScreenBorder == null) {
                mScreenBorder = ScreenBorder.CLOSE_TARGETS;
            }
        }

        public override void Execute() {
            Vector2D position = mVerifyer.CalcDesiredPosition(mTargetPosition, mScreenBorder);
            // ALWAYS_MOVE skips the visibility test, so the camera moves even when the point is
            // already on screen.
            if(mScreenBorder != ScreenBorder.ALWAYS_MOVE) {
                if(mVerifyer.IsWorldPositionVisible(position, mScreenBorder)) {
                    return;
                }
            }

            UnityEngine.Vector2 movetarget = new UnityEngine.Vector2(position.X, position.Y);
            // Only the Y component of the current rotation is replaced and the other two are kept.
            // For example, a current rotation of (50, 10, 0) with orientation Y 90 becomes (50,
            // 90, 0).
            var camerapos = mUnityCameraController.GetRotation();
            camerapos.y = mOrientation.Y;
            // The rotation gets an empty callback, so only the end of the move completes this
            // item.
            mUnityCameraController.RotateTo(camerapos, GameCameraUnityComponent.CameraConfiguration.RotationTime, () => { });
            mUnityCameraController.MoveToTarget(movetarget, GameCameraUnityComponent.CameraConfiguration.PositionTransitionTime, mIsInterruptible, GetFinishCallback(), mEarlyExitDistance);
        }
    }
}
