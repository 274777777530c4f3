/*
 * Storyboard item that, when executed, resets the scene's visualization observer, zeroing its
 * movement count and finishing every waiting item.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems
{
    public class ClearVisualizationObserver : AVisualizationItem
    {
        private readonly IScene mScene;

        public ClearVisualizationObserver(IScene scene)
        {
            mScene = scene;
        }

        public override void Execute()
        {
            mScene.VisualizationObserver.ClearAllActiveMovements();
        }
    }
}
