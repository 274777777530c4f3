/*
 * Builds the queues that place a character in the scene. CreateStoryboard covers a spawn during
 * play. It pauses the scene timer and sets the agent's position and facing from the event. It then
 * starts a visual-activity timeline, fires its "Spawn" event, spawns and selects the agent, and
 * plays the event's effect feedback through the converter. Next it waits for the timeline plus 0.2
 * seconds, resets the agent to idle, consumes its current scripted action and resumes the timer.
 * CreateInitialSpawnStoryboard only positions, orients, spawns and selects the agent.
 */
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing.VisualizationItems;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.UnityCommons.Effects;
 
namespace RENSAREN.Client.Visualization.Storyboards
{
    using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
    public class SpawnCharacterStoryboardFactory
    {
        private readonly IScene mScene;
        private readonly TimelineFactory mTimelineFactory;
        /// <summary>
        /// Plays the spawn event's effect feedback inside the queue.
        /// </summary>
        private readonly IEffectFeedbackToVisualizationItemConverter mConverter;
        /// <summary>
        /// Drives the timeline wait, the delay and both idle resets.
        /// </summary>
        private readonly IUpdateDispatcher mUpdateDispatcher;
 
        public SpawnCharacterStoryboardFactory(IScene scene, TimelineFactory timelineFactory, IEffectFeedbackToVisualizationItemConverter converter, IUpdateDispatcher updateDispatcher)
        {
            mScene = scene;
            mTimelineFactory = timelineFactory;
            mConverter = converter;
            mUpdateDispatcher = updateDispatcher;
        }
 
        public IVisualizationItem CreateStoryboard(IVisualAgent agent, CharacterSpawnVisualizationEvent agentSpawnVisualizationEvent)
        {
            // Source, target and parameter source all point at the same agent, so the activity
            // plays on the spawning agent with its own ID as the only affected one.
            VisualActivityParameterBuilder visualActivityParameterBuilder = new VisualActivityParameterBuilder(mScene)
                                                                                .WithSource(agent)
                                                                                .WithTarget(agent)
                                                                                .WithVisualActivityParameterSource(new VisualActivityParameterSource(new[] { agent.ID }, agent.ID, agent.ID));
 
 
            // One scope instance creates the timeline, fires the "Spawn" event on it and later
            // waits for it, so all three calls must go through this object in that order.
            TimelineScope takeDamageScope = new TimelineScope(agent, mTimelineFactory, 7);
            // This runs when the storyboard is built, not when the queue plays, so the flag is
            // cleared before any spawn visual starts.
            agent.HasDied = false;
 
            // The timer pause is the first step and the resume is the last, so the scene timer
            // stays stopped for the whole sequence. Position and facing are set before
            // SpawnAgentVisualizationItem runs.
            return new VisualizationQueue()
                       .ThenDo(mScene.PauseTimer)
                       .ThenDo(()=>agent.WorldPosition = agentSpawnVisualizationEvent.WorldPosition)
                       .ThenDo(()=>agent.LookDirection = agentSpawnVisualizationEvent.ViewDirection)
                       .Then(takeDamageScope.CreateAndStartTimeline(visualActivityParameterBuilder.Build(), agent.VisualizationData.VisualActivity))
                       .ThenResetAgentToIdleState(mScene, mUpdateDispatcher)
                       .Then(takeDamageScope.FireEvent("Spawn"))
                       .Then(new SpawnAgentVisualizationItem(agent))
                       .Then(new AgentSelectionVisualizationItem(mScene, agent))
                       .ThenEffectFeedback(mScene, mConverter, agentSpawnVisualizationEvent.EffectFeedback)
                       .Then(takeDamageScope.WaitToPlay(mUpdateDispatcher))
                       .Then(new UpdatableTaskVisualizationItem(mUpdateDispatcher, new DelayTask(0.2f)))
                       .ThenResetAgentToIdleState(mScene, mUpdateDispatcher)
                       .ThenDo(agent.ScriptedActionVerificator.ConsumeCurrentAction)
                       .ThenDo(mScene.ResumeTimer);
        }
 
        /// <summary>
        /// This is the lighter path. It has no timer pause, timeline, effect feedback, idle reset
        /// or scripted-action consumption, and it leaves HasDied untouched.
        /// </summary>
        public IVisualizationItem CreateInitialSpawnStoryboard(IVisualAgent agent, CharacterSpawnVisualizationEvent agentSpawnVisualizationEvent)
        {
            return new VisualizationQueue()
                .ThenDo(()=>agent.WorldPosition = agentSpawnVisualizationEvent.WorldPosition)
                .ThenDo(()=>agent.LookDirection = agentSpawnVisualizationEvent.ViewDirection)
                .Then(new SpawnAgentVisualizationItem(agent))
                .Then(new AgentSelectionVisualizationItem(mScene, agent));
        }
    }
}
