/*
 * Visualization step that moves the camera onto an entity's character controller and keeps
 * following it. It finishes when the controller reports that the move is done.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Visualization.JANCamera;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class CameraMoveToAndFollowTargetVisualizationItem : AVisualizationItem
    {
        private readonly Entity mEntity;
        private readonly IScene mScene;
        private readonly IUnityCameraController mUnityCameraController;
        private readonly bool mInterruptable;
        private IUnityEntityController mTarget;
        private IVisualEntity mVisualEntity;

        public CameraMoveToAndFollowTargetVisualizationItem(
            IScene scene,
            IUnityCameraController unityCameraController,
            Entity entity)
        {
            mInterruptable = false;
            mUnityCameraController = unityCameraController;
            mEntity = entity;
            mScene = scene;

            mTarget = null;
        }

        public override void Execute()
        {
            // The visual entity is looked up on first execution rather than at construction. The
            // entity therefore only needs to be in the registry when the item runs, and the
            // controller is cached for later runs.
            if (mTarget == null) {
                mVisualEntity = mScene.VisualEntityRegistry.Get<IVisualEntity>(mEntity.Id);
                mTarget = mVisualEntity.CharacterController;
            }

            mUnityCameraController.MoveToTargetAndFollow(mTarget, GameCameraUnityComponent.CameraConfiguration.PositionTransitionTime, mInterruptable, GetFinishCallback());
        }

        public override string ToString()
        {
            // The diagnostic text names the entity and the interruptible flag, which is always
            // false here.
            return $"{nameof(CameraMoveToAndFollowTargetVisualizationItem)}(target: {mEntity}, interruptible: {mInterruptable})";
        }
    }
}
