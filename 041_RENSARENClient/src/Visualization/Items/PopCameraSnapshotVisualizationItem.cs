/*
 * Restores a camera state saved earlier on the controller's snapshot stack, applying only the
 * rotation, zoom or movement that the config enables. Movement either follows the snapshot's
 * target or moves to its stored position, and only these move calls receive the item's finish
 * callback.
 */
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using RENSAREN.Client.Visualization.Storyboards;

namespace RENSAREN.Client.Visualization.Items
{
    public class PopCameraSnapshotVisualizationItem : AVisualizationItem
    {
        IUnityCameraController mCamera;
        bool mIgnoreSnapshot;
        readonly PopCameraSnapshotConfig mSnapshotConfig;
        readonly bool mIsInterruptable;
        readonly float mEarlyExitDistance;
        CameraTargetPositionVerifyer mVerifyer;

        public PopCameraSnapshotVisualizationItem(IUnityCameraController camera, bool ignoreSnapshot, PopCameraSnapshotConfig snapshotConfig, bool isInterruptable, float earlyExitDistance)
        {
            mCamera = camera;
            mIgnoreSnapshot = ignoreSnapshot;
            mSnapshotConfig = snapshotConfig;
            mIsInterruptable = isInterruptable;
            mEarlyExitDistance = earlyExitDistance;
        }

        public override void Execute()
        {
            // The snapshot is popped before the ignore check, so the stack stays balanced with the
            // matching push even when the restore is skipped.
            var snapshot = mCamera.PopSnapshot();

            if (mIgnoreSnapshot)
                return;

            mVerifyer = new CameraTargetPositionVerifyer(mCamera);

            // With an empty stack nothing is applied.
            if (snapshot != null)
            {
                if (mSnapshotConfig.Rotation)
                {
                    // Rotation and zoom run with empty completion callbacks, so they never finish
                    // the item themselves.
                    mCamera.RotateTo(snapshot.Rotation, GameCameraUnityComponent.CameraConfiguration.PositionTransitionTime, () =>
                    {
                    });
                }
                if (mSnapshotConfig.Zoom)
                {
                    mCamera.ZoomTo(snapshot.Zoom, GameCameraUnityComponent.CameraConfiguration.PositionTransitionTime, () =>
                    {
                    });
                }
                if (mSnapshotConfig.Move)
                {
                    // A follow target takes priority over the stored position.
                    if (snapshot.FollowTarget != null)
                    {
                        mCamera.MoveToTargetAndFollow(snapshot.FollowTarget, GameCameraUnityComponent.CameraConfiguration.PositionTransitionTime, mIsInterruptable, GetFinishCallback());
                    }
                    //Never move if the thing is visible
                    else if (!mVerifyer.IsWorldPositionVisible(snapshot.Position, ScreenBorder.CLOSE_TARGETS))
                    {
                        // This move runs only when the stored position is not already visible
                        // inside the close-targets screen border; when it is visible, no move is
                        // made and no finish callback is handed to the camera.
                        mCamera.MoveToTarget(snapshot.Position, GameCameraUnityComponent.CameraConfiguration.PositionTransitionTime, mIsInterruptable, GetFinishCallback(), mEarlyExitDistance);
                    }
                }
            }
        }
    }
}
