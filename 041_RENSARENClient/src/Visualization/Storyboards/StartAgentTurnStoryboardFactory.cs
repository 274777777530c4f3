/*
 * Builds the storyboard that starts an agent's turn. The agent is looked up by the event's
 * AgentID. The timer is paused while the effect feedback plays, the action scope updates and the
 * camera moves to the agent's bounds. Next the timer starts with a flag for whether the agent
 * belongs to the local player, the entity manager starts the next turn, and the selection item
 * runs. The selection is then told it is ready and the timer resumes. For agents the player does
 * not control, a delay task runs at the end.
 */
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    public class StartAgentTurnStoryboardFactory
    {
        private readonly IScene mScene;
        private readonly IMoveToTargetModule mCameraMoveToModule;
        private readonly IEffectFeedbackToVisualizationItemConverter mConverter;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly TimelineFactory mTimelineFactory;

        public StartAgentTurnStoryboardFactory(IScene scene, IMoveToTargetModule cameraMoveToModule, IEffectFeedbackToVisualizationItemConverter converter, IUpdateDispatcher updateDispatcher, TimelineFactory timelineFactory)
        {
            mScene = scene;
            mCameraMoveToModule = cameraMoveToModule;
            mConverter = converter;
            mUpdateDispatcher = updateDispatcher;
            mTimelineFactory = timelineFactory;
        }

        public IVisualizationItem CreateStoryboard(AgentSelectionVisualizationEvent @event)
        {
            // The indexer runs while the storyboard is built, so the agent has to be known to the
            // entity manager before the queue exists.
            var agent  = mScene.VisualEntityManager[@event.AgentID];
            IVisualizationQueue queue = new VisualizationQueue() 
                .ThenDo(mScene.PauseTimer)
                .ThenEffectFeedback(mScene, mConverter, @event.EffectFeedback)
                .Then(new UpdateActionScopeVisualizationItem(agent, @event.ActionScope))
                .Then(new MoveCameraToAgentVisualizationItem(agent.Bounds, mCameraMoveToModule, 0.75f))
                .ThenDo(() => mScene.StartTimer(mScene.MatchesPlayer(agent.PlayerID)))
                .ThenDo(() => mScene.VisualEntityManager.StartNextTurn())
                .Then(new AgentSelectionVisualizationItem(mScene, agent))
                .ThenDo(mScene.Selection.OnReady)
                .ThenDo(mScene.ResumeTimer)
                .ThenIf(!mScene.IsEntityControlledByPlayer(agent), new UpdatableTaskVisualizationItem(mUpdateDispatcher, new DelayTask(1f)));
            return queue;
        }
    }
}
