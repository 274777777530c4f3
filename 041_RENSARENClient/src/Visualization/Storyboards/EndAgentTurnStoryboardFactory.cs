/*
 * Builds the storyboard played when an agent's turn ends on deselection. The queue stops the scene
 * timer, marks the selection busy, plays the event's effect feedback through the shared converter,
 * runs the deselection item and then disables the selection, in that order.
 */
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    public class EndAgentTurnStoryboardFactory
    {
        private readonly IScene mScene;
        private readonly IEffectFeedbackToVisualizationItemConverter mConverter;
        private readonly IUpdateDispatcher mUpdateDispatcher;

        public EndAgentTurnStoryboardFactory(
            IScene scene,
            IEffectFeedbackToVisualizationItemConverter converter,
            IUpdateDispatcher updateDispatcher)
        {
            mScene = scene;
            mConverter = converter;
            mUpdateDispatcher = updateDispatcher;
        }

        public IVisualizationQueue CreateStoryboard(AgentDeselectionVisualizationEvent @event)
        {
            // The timer stop is wrapped as an action item, and the selection calls are passed as
            // method groups. Queue order marks the selection busy before the feedback plays and
            // disables it only after the deselection item.
            var queue = new VisualizationQueue()
                .Then(new ActionAsVisualizationItem(() => mScene.StopTimer()))
                .ThenDo(mScene.Selection.OnBusy)
                .ThenEffectFeedback(mScene, mConverter, @event.EffectFeedback)
                .Then(new AgentDeselectionVisualizationItem(mScene))
                .ThenDo(mScene.Selection.Disable);

            return queue;
        }
    }
}
