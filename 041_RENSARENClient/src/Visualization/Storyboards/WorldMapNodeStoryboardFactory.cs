/*
 * Builds the storyboard that adds a world map node's visual entity to the scene. If the entity has
 * no node visual state component, one is attached first, with the visual entity's UpdateNodeState
 * as its callback. The returned single item performs the scene addition when executed.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Client.Mission.State;

namespace RENSAREN.Client.Visualization.Storyboards
{
    [UsedImplicitly]
    public class WorldMapNodeStoryboardFactory
    {
        private IScene mScene;

        public WorldMapNodeStoryboardFactory(IScene scene)
        {
            mScene = scene;
        }

        public IVisualizationItem CreateStoryboard(IVisualWorldMapNodeEntity visualEntity)
        {
            var entity = visualEntity.Entity;
            // The component is added at creation time, not when the item runs, and only once per
            // entity.
            if (!entity.HasComponent<WorldMapNodeVisualStateComponent>())
            {
                var statusContainer = visualEntity.Entity.GetComponent<StatusValueContainer>();
                mScene.EntitySystem.AddComponent(entity, new WorldMapNodeVisualStateComponent(visualEntity.UpdateNodeState));
            }

            return new ActionAsVisualizationItem(() =>
            {
                mScene.AddEntity(visualEntity);
            });
        }
    }
}
