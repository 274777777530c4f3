/*
 * Turns gameworld visualization callbacks into entries for VisualizationEventTracer, passing most
 * events through whole. A tile spawn is traced as a position plus the tile effect id cast to int,
 * and spawn initiation traces only the spawn candidates. A failed skill activation is also logged
 * as an error after tracing. Trigger feedback, despawn and turn continuation produce no trace.
 */
using RENSAREN.ServerClientCommons.Gameworld.Feedback.EventTracing;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Gameworld.Feedback
{
    public class DefaultGameworldPresentationSystem : IGameworldPresentationSystem
    {
        public void StartGameworld(SlotAssignmentInfo slotAssignmentInfo)
        {
            VisualizationEventTracer.Trace(slotAssignmentInfo);
        }

        public void SpawnTile(Core.Compatibility.Math.IntVector2D position, Interfaces.Gameworld.TileEffect tileEffect)
        {
            // Only the effect's Id, cast to int, reaches the tracer; other TileEffect data is
            // dropped.
            VisualizationEventTracer.TraceTileTypeChange(position, (int)tileEffect.Id);
        }

        public void InitiateSpawnAgent(InitiateSpawnVisualizationEvent initiateSpawnEvent)
        {
            // Only SpawnCandidates is traced, not the rest of the event.
            VisualizationEventTracer.Trace(initiateSpawnEvent.SpawnCandidates);
        }
        
        public void SpawnCore(CoreSpawnVisualizationEvent coreSpawnVisualizationEvent)
        {
            VisualizationEventTracer.Trace(coreSpawnVisualizationEvent);
        }

        public void SpawnCharacter(CharacterSpawnVisualizationEvent agentSpawnVisualizationEvent)
        {
            VisualizationEventTracer.Trace(agentSpawnVisualizationEvent);
        }

        public void VisualizeMovement(AgentMovementVisualizationEvent agentMovementVisualizationEvent)
        {
            VisualizationEventTracer.Trace(agentMovementVisualizationEvent);
        }

        public void StartAgentTurn(AgentSelectionVisualizationEvent agentVisualizationData)
        {
            VisualizationEventTracer.Trace(agentVisualizationData);
        }

        public void EndAgentTurn(AgentDeselectionVisualizationEvent agentDeselectionFeedback)
        {
            VisualizationEventTracer.Trace(agentDeselectionFeedback);
        }

        public void VisualizeActivityFeedback(ActivateSkillVisualizationEvent activateSkillVisualizationEvent)
        {
            // Tracing comes first, so a failed activation is still recorded before the error is
            // logged.
            VisualizationEventTracer.Trace(activateSkillVisualizationEvent);
            if (!activateSkillVisualizationEvent.SkillWasSuccessful)
                Core.Compability.Logging.Logger.Error("Activity failed");
        }

        public void VisualizeMissionEnd(EndMissionVisualizationEvent endMissionVisualizationEvent)
        {
            VisualizationEventTracer.Trace(endMissionVisualizationEvent);
        }

        /// <summary>
        /// Trigger feedback arriving as a Timeslice is not traced.
        /// </summary>
        public void VisualizeTriggerFeedback(Timeslice timeslice)
        {
        }

        /// <summary>
        /// Nothing is traced for despawns, nor for turn continuation below, so a trace will not
        /// show those events.
        /// </summary>
        public void DespawnAgent(AgentDespawnVisualizationEvent agentDespawnVisualizationEvent)
        {

        }

        public void ContinueAgentsTurn(AgentContinueTurnVisualizationEvent agentContinueTurnVisualizationEvent)
        {

        }
    }
}
