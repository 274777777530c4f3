/*
 * Builds a one-step queue that, when played, tells the scene's tile manager to transition the tile
 * at a grid position to the given tile effect.
 */
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
 
namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    public class SpawnTileStoryboardFactory
    {
        private readonly IScene mScene;
 
        public SpawnTileStoryboardFactory(IScene scene)
        {
            mScene = scene;
        }
 
        /// <summary>
        /// Position and effect are captured in the closure. The tile manager is reached only when
        /// the queue runs, not when the storyboard is built.
        /// </summary>
        public IVisualizationItem CreateStoryboard(IntVector2D position, global::RENSAREN.ServerClientCommons.Interfaces.Gameworld.TileEffect tileEffect)
        {
            return new VisualizationQueue()
                .ThenDo(()=>mScene.TileManager.TransitionTo(position, tileEffect));
        }
    }
}
