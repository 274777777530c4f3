/*
 * Storyboard item that, when executed, looks up the target entity's visual by id in the scene
 * registry and calls its OnFinallyHide. The lookup happens at execution, not at construction.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems
{
    public class FinallyHideCharacterVisualizationItem : AVisualizationItem
    {
        private readonly IScene mScene;
        private readonly Entity mTarget;

        public FinallyHideCharacterVisualizationItem(IScene scene, Entity target)
        {
            mScene = scene;
            mTarget = target;
        }

        public override void Execute()
        {
            mScene.VisualEntityRegistry.Get<IVisualEntity>(mTarget.Id).OnFinallyHide();
        }
    }
}
