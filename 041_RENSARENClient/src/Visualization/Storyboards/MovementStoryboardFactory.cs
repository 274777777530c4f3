/*
 * Builds the storyboard for an agent walking a server-evaluated path. The queue pauses the scene
 * timer, marks selection busy, starts the agent's visual activity timeline and fires
 * StartMovement. If the path has positions, the agent is moved along it. It then fires EndMovement
 * and waits for the timeline before updating the action scope, triggering feedbacks, restoring
 * selection, sending CompletedMovementMessage and resuming the timer. Defining VERBOSE here keeps
 * the calls to the Conditional LogWarning method; without the symbol those calls are dropped.
 */
#define VERBOSE
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization.Messages;
using RENSAREN.Client.Visualization.Movement;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;

namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    public class MovementStoryboardFactory
    {
        private readonly IScene mScene;
        private readonly IFollowTargetModule mFollowTargetModule;
        private readonly RENSAREN.Core.Compability.Interfaces.Timing.IUpdateDispatcher mUpdateDispatcher;
        private readonly IEffectFeedbackToVisualizationItemConverter mConverter;
        private readonly TimelineFactory mTimelineFactory;

        public MovementStoryboardFactory(IScene scene, IFollowTargetModule followTargetModule
                                        , RENSAREN.Core.Compability.Interfaces.Timing.IUpdateDispatcher updateDispatcher
                            , IEffectFeedbackToVisualizationItemConverter converter, TimelineFactory timelineFactory)
        {
            mScene = scene;
            mFollowTargetModule = followTargetModule;
            mUpdateDispatcher = updateDispatcher;
            mConverter = converter;
            mTimelineFactory = timelineFactory;
        }

        /// <summary>
        /// Prefixes the file name to the message before passing it and its format arguments to
        /// Logger.Warning.
        /// </summary>
        [StringFormatMethod("message"), Conditional("VERBOSE")]
        private static void LogWarning(string message, params object[] parameters)
        {
            Logger.Warning("MovementStoryboardFactory.cs:" + message, parameters);
        }

        public IVisualizationItem CreateStoryboard(AgentMovementVisualizationEvent @event)
        {
            var agent = mScene.VisualEntityManager[@event.AgentId];
            // The path is copied into a new Queue so that the PathMover works through its own copy
            // of the positions.
            var mover = new PathMover(new Queue<EvaluatedPathPosition>(@event.EvaluatedPath), agent.VisualizationData.MovementSpeed);
            var timeline = new TimelineScope(agent, mTimelineFactory, 7);
            // The parameter source has no third id; Build is called while the storyboard is
            // assembled, not when it plays.
            var movementParameters = new VisualActivityParameterBuilder(mScene).WithSource(agent).WithVisualActivityParameterSource(
                new VisualActivityParameterSource(new []{@event.AgentId}, @event.AgentId, null));

            var storyboard = new VisualizationQueue()
                .ThenDo(mScene.PauseTimer)
                .ThenDo(mScene.Selection.OnBusy)
                .Then(timeline.CreateAndStartTimeline(movementParameters.Build(), agent.VisualizationData.VisualActivity))
                .Then(timeline.FireEvent("StartMovement"));

            // An empty path only logs a warning; StartMovement and EndMovement are still fired, so
            // the timeline plays with no movement.
            if (@event.EvaluatedPath.Any())
                storyboard.Then(new UpdatableTaskVisualizationItem(mUpdateDispatcher, new MoveAgentOnPathTask(agent, mover)));
            else
            {
                LogWarning("CreateStoryboard: EvaluetedPath is empty");
            }

            // EndMovement follows the move task in the queue, and waiting on the timeline keeps
            // the remaining steps from running before it has played.
            storyboard.Then(timeline.FireEvent("EndMovement"))
                .Then(timeline.WaitToPlay(mUpdateDispatcher));

            // CurrentIsMovement is read now, while the storyboard is built, so the scripted action
            // is consumed only if movement was current at that moment.
            storyboard
                .Then(new UpdateActionScopeVisualizationItem(agent, @event.ActionScope))
                .ThenTriggerFeedbacks(@event, mScene, mConverter)
                .ThenDo(delegate { mScene.Selection.OnReady(); })
                .ThenDoIf(agent.ScriptedActionVerificator.CurrentIsMovement, agent.ScriptedActionVerificator.ConsumeCurrentAction)
                .ThenDo(delegate { MissionInstance.Messaging.SendMessage(CompletedMovementMessage.Instance); })
                .ThenDo(mScene.ResumeTimer);
                

            return storyboard;
        }
    }
}
