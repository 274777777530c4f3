/*
 * Switches the active state of one registered game object, looked up by the change's Guid only
 * when the step executes. Enable and Disable set the state; Toggle inverts whatever it is at that
 * moment.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class IdentifiableGameObjectChangeVisualizationItem : AVisualizationItem
    {
        private readonly IdentifiableGameObjectChange mChange;
        private readonly IScene mScene;

        public IdentifiableGameObjectChangeVisualizationItem(IScene scene, IdentifiableGameObjectChange change)
        {
            mScene = scene;
            mChange = change;
        }

        public override void Execute()
        {
            var gameObject = mScene.IdentifiableGameObjectRegistry.GameObjects[mChange.Guid];
            // Any change type other than these three leaves the object as it is.
            switch (mChange.Change)
            {
                case IdentifiableGameObjectChange.ChangeType.Enable:
                    gameObject.IsActive = true;
                    break;
                case IdentifiableGameObjectChange.ChangeType.Disable:
                    gameObject.IsActive = false;
                    break;
                case IdentifiableGameObjectChange.ChangeType.Toggle:
                    gameObject.IsActive = !gameObject.IsActive;
                    break;
            }
        }
    }
}
