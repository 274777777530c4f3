/*
 * Visualization step that moves the camera toward an entity's character controller, unless that
 * entity is already visible under the chosen screen border. The controller is resolved from the
 * visual entity registry on first execution and then cached. The move uses the configured
 * transition time together with the interruptible flag and early-exit distance given at
 * construction, and completion goes through the finish callback passed to the controller.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Visualization.JANCamera;

namespace RENSAREN.Client.Visualization.Storyboards {
    public class CameraMoveToTargetVisualizationItem : AVisualizationItem {
        private readonly IUnityCameraController mUnityCameraController;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private IScreenBorder mScreenBorder;
        private bool mIsInterruptable;
        private Entity mEntity;
        private readonly float mEarlyExitDistance;
        private IUnityEntityController mTarget;
        private CameraTargetPositionVerifyer mVerifyer;

        public CameraMoveToTargetVisualizationItem(
            IUnityCameraController unityCameraController,
            IVisualEntityRegistry visualEntityRegistry,
            Entity entity,
            IScreenBorder border,
            bool isInterruptable,
            float earlyExitDistance) {
            mEntity = entity;
            mUnityCameraController = unityCameraController;
            mVisualEntityRegistry = visualEntityRegistry;
            mIsInterruptable = isInterruptable;
            mVerifyer = new CameraTargetPositionVerifyer(mUnityCameraController);
            mTarget = null;
            mScreenBorder = border;
            mEarlyExitDistance = earlyExitDistance;

            // A null border defaults to CLOSE_TARGETS.
            if(mScreenBorder == null) {
                mScreenBorder = ScreenBorder.CLOSE_TARGETS;
            }
        }

        public override void Execute() {
            // A null entity, or one not yet in the registry, ends execution without starting a
            // camera move.
            if(mEntity == null) {
                return;
            }

            if(mTarget == null) {
                IVisualEntity visualEntity;
                if(mVisualEntityRegistry.TryGet(mEntity.Id, out visualEntity)) {
                    mTarget = visualEntity.CharacterController;
                } else {
                    return;
                }
            }

            // Unless the border is ALWAYS_MOVE, an entity already inside the border leaves the
            // camera where it is.
            if(mScreenBorder != ScreenBorder.ALWAYS_MOVE) {
                if(mVerifyer.IsEntityVisible(mTarget, mScreenBorder)) {
                    return;
                }
            }

            mUnityCameraController.MoveToTarget(mTarget, GameCameraUnityComponent.CameraConfiguration.PositionTransitionTime, mIsInterruptable, GetFinishCallback(), mEarlyExitDistance);
        }
    }
}
