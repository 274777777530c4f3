using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback
{
    /// <summary>
    /// Implementation of <see cref="IGameworldPresentationSystem"/> that forwards all feedback actions to a collection
    /// of inner feedback systems.
    /// </summary>
    [IgnoreForCoverage]
    public class CompositeGameworldPresentationSystem : ICompositeGameworldPresentationSystem
    {
        /// <summary>
        /// Inner systems are called in the order they were added, so a system added earlier always
        /// sees each event before one added later. The list starts empty, and with no inner systems
        /// every call below does nothing.
        /// </summary>
        private readonly ICollection<IGameworldPresentationSystem> mInnerPresentationSystems = new List<IGameworldPresentationSystem>();

        /// <summary>
        /// Adds the inner feedback system.
        /// </summary>
        public void Add(IGameworldPresentationSystem gameworldPresentationSystem)
        {
            // No null or duplicate check is made. A system added twice receives every event twice,
            // and a null entry would fail on the first forwarded call.
            this.mInnerPresentationSystems.Add(gameworldPresentationSystem);
        }

        /// <summary>
        /// Starts the gameworld.
        /// </summary>
        /// <param name="slotAssignmentInfo">Information about the turn order.</param>
        public void StartGameworld(SlotAssignmentInfo slotAssignmentInfo)
        {
            // Every method below follows this same pattern. The event object is handed unchanged
            // to each inner system, so all of them share one instance; if one system mutates it,
            // the systems after it see the change. If an inner system throws, the systems after it
            // are not called for that event.
            this.mInnerPresentationSystems.Apply(a => a.StartGameworld(slotAssignmentInfo));
        }

        /// <summary>
        /// Spawns a tile in the gameworld.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="tileEffect">Type of the tile.</param>
        public void SpawnTile(IntVector2D position, Interfaces.Gameworld.TileEffect tileEffect)
        {
            // The position and tile effect are captured by the lambda and passed as-is to every
            // inner system.
            this.mInnerPresentationSystems.Apply(a => a.SpawnTile(position, tileEffect));
        }

        /// <summary>
        /// Initiates the spawning of an agent.
        /// </summary>
        /// <param name="initiateSpawnEvent">The initiate spawn event.</param>
        public void InitiateSpawnAgent(InitiateSpawnVisualizationEvent initiateSpawnEvent)
        {
            // The same spawn-initiation event instance goes to all inner systems in insertion
            // order.
            this.mInnerPresentationSystems.Apply(a => a.InitiateSpawnAgent(initiateSpawnEvent));
        }

        /// <summary>
        /// Spawns a new agent.
        /// </summary>
        /// <param name="agentSpawnVisualizationEvent">The agent spawn visualisation event.</param>
        public void SpawnCharacter(CharacterSpawnVisualizationEvent agentSpawnVisualizationEvent)
        {
            this.mInnerPresentationSystems.Apply(a => a.SpawnCharacter(agentSpawnVisualizationEvent));
        }

        /// <summary>
        /// Spawns a new core.
        /// </summary>
        /// <param name="coreSpawnVisualizationEvent">The core spawn visualisation event.</param>
        public void SpawnCore(CoreSpawnVisualizationEvent coreSpawnVisualizationEvent)
        {
            this.mInnerPresentationSystems.Apply(a => a.SpawnCore(coreSpawnVisualizationEvent));
        }

        /// <summary>
        /// Visualizes the movement of an agent.
        /// </summary>
        /// <param name="agentMovementVisualizationEvent">The agent movement visualization event.</param>
        public void VisualizeMovement(AgentMovementVisualizationEvent agentMovementVisualizationEvent)
        {
            this.mInnerPresentationSystems.Apply(a => a.VisualizeMovement(agentMovementVisualizationEvent));
        }

        /// <summary>
        /// Starts the agent's turn.
        /// </summary>
        /// <param name="agentVisualizationEvent">The agent visualization event.</param>
        public void StartAgentTurn(AgentSelectionVisualizationEvent agentVisualizationEvent)
        {
            this.mInnerPresentationSystems.Apply(a => a.StartAgentTurn(agentVisualizationEvent));
        }

        /// <summary>
        /// Ends the agent's turn.
        /// </summary>
        /// <param name="agentDeselectionFeedback">The agent deselection feedback.</param>
        public void EndAgentTurn(AgentDeselectionVisualizationEvent agentDeselectionFeedback)
        {
            this.mInnerPresentationSystems.Apply(a => a.EndAgentTurn(agentDeselectionFeedback));
        }

        /// <summary>
        /// Visualizes the activity feedback.
        /// </summary>
        /// <param name="activateSkillVisualizationEvent">The activity visualisation event.</param>
        public void VisualizeActivityFeedback(ActivateSkillVisualizationEvent activateSkillVisualizationEvent)
        {
            this.mInnerPresentationSystems.Apply(a => a.VisualizeActivityFeedback(activateSkillVisualizationEvent));
        }

        /// <summary>
        /// Visualizes the end of the gameworld.
        /// </summary>
        /// <param name="endMissionVisualizationEvent">The end mission event.</param>
        public void VisualizeMissionEnd(EndMissionVisualizationEvent endMissionVisualizationEvent)
        {
            this.mInnerPresentationSystems.Apply(a => a.VisualizeMissionEnd(endMissionVisualizationEvent));
        }

        /// <summary>
        /// Visualizes the result of the gameworld's simulation.
        /// </summary>
        /// <param name="timeslice">The timeslice.</param>
        public void VisualizeTriggerFeedback(Timeslice timeslice)
        {
            // The whole timeslice is forwarded as one unit; splitting it into individual trigger
            // results is left to each inner system.
            this.mInnerPresentationSystems.Apply(a => a.VisualizeTriggerFeedback(timeslice));
        }

        /// <summary>
        /// Despawns an agent from the gameworld.
        /// </summary>
        /// <param name="agentDespawnVisualizationEvent">The agent despawn visualisation event.</param>
        public void DespawnAgent(AgentDespawnVisualizationEvent agentDespawnVisualizationEvent)
        {
            // Despawn is forwarded like every other event, so a system that missed the matching
            // spawn still receives this call.
            this.mInnerPresentationSystems.Apply(a => a.DespawnAgent(agentDespawnVisualizationEvent));
        }

        /// <summary>
        /// Visualizes that an agent continues its turn.
        /// </summary>
        /// <param name="agentContinueTurnVisualizationEvent">The agent continue turn visualisation event.</param>
        public void ContinueAgentsTurn(AgentContinueTurnVisualizationEvent agentContinueTurnVisualizationEvent)
        {
            this.mInnerPresentationSystems.Apply(a => a.ContinueAgentsTurn(agentContinueTurnVisualizationEvent));
        }
    }
}
