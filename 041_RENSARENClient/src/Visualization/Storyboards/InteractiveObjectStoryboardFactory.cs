/*
 * Builds the storyboard for an interactive object: a single deferred action that adds the given
 * visual entity to the scene when the item runs, not when it is created.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Visualization.Storyboards
{
    [IgnoreForCoverage]
    public class InteractiveObjectStoryboardFactory
    {
        private readonly IScene mScene;

        public InteractiveObjectStoryboardFactory(IScene scene) { mScene = scene; }

        public IVisualizationItem CreateStoryboard(IVisualEntity visualEntity)
        {
            return new ActionAsVisualizationItem(() => mScene.AddEntity(visualEntity));
        }
    }
}
