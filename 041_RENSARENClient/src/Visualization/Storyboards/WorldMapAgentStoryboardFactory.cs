/*
 * Builds the storyboard that brings a world map agent into the scene. Before returning, it adds a
 * visual state component built from the agent's status values if the entity lacks one. The
 * returned queue adds the view to the scene and then sets it visible. A null view yields a null
 * storyboard.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Visualization.Storyboards
{
    [IgnoreForCoverage]
    public class WorldMapAgentStoryboardFactory
    {
        private IScene mScene;

        public WorldMapAgentStoryboardFactory(IScene scene)
        {
            mScene = scene;
        }

        public IVisualizationItem CreateStoryboard(WorldMapAgentView worldMapAgentView)
        {
            if (worldMapAgentView == null)
                return null;

            var agentEntity = worldMapAgentView.Entity;
            // The check stops a second visual state component from being added when a storyboard
            // is built again for the same entity.
            if (!agentEntity.HasComponent<Mission.State.WorldMapAgentVisualStateComponent>())
            {
                var statusContainer = worldMapAgentView.Entity.GetComponent<StatusValueContainer>();
                mScene.EntitySystem.AddComponent(agentEntity, new Mission.State.WorldMapAgentVisualStateComponent(statusContainer));
            }

            // Adding to the scene and setting visibility are queued as two separate steps.
            return new VisualizationQueue()
                .ThenDo(() => { mScene.AddEntity(worldMapAgentView); })
                .ThenDo(() => { InitVisibility(worldMapAgentView); });
        }

        private void InitVisibility(WorldMapAgentView agentView)
        {
            // Every agent starts as Visible here.
            var visibility = VisualEntityVisibility.Visible;

            agentView.Visibility = visibility;
        }
    }
}
