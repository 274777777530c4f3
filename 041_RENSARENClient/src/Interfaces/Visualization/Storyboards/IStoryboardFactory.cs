/*
 * Builds one IVisualizationItem for each kind of game event. These include tile, core and
 * character spawns, movement, turn start and end, skill activation, mission start and end,
 * timeslices and despawns. Every result runs through IVisualizationItem.Execute with a completion
 * callback, which lets storyboards be queued in an IVisualizationQueue and played one after
 * another.
 */
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.Client.Interfaces.Visualization.Storyboards
{
    public interface IStoryboardFactory
    {   
        IVisualizationItem CreateSpawnTileStoryboard(IntVector2D position, global::RENSAREN.ServerClientCommons.Interfaces.Gameworld.TileEffect tileEffect);
        IVisualizationItem CreateSpawnCoreStoryboard(IVisualCore core, CoreSpawnVisualizationEvent coreSpawnVisualizationEvent);
        /// <summary>
        /// Character spawns have a second factory method, CreateInitialSpawnCharacterStoryboard,
        /// which takes the same argument types.
        /// </summary>
        IVisualizationItem CreateSpawnCharacterStoryboard(IVisualAgent agent, CharacterSpawnVisualizationEvent perceptionUpdates);
        IVisualizationItem CreateMovementStoryboard(AgentMovementVisualizationEvent path);
        IVisualizationItem CreateStartAgentTurnStoryboard(AgentSelectionVisualizationEvent agentSelectionVisualizationEvent);
        IVisualizationItem CreateEndAgentTurnStoryboard(AgentDeselectionVisualizationEvent agentDeselectionVisualizationEvent);
        IVisualizationItem CreateActiveSkillStoryboard(ActivateSkillVisualizationEvent activeSkillVisualizationEvent);
        /// <summary>
        /// This is the only factory method that takes no input.
        /// </summary>
        IVisualizationItem CreateStartMissionStoryboard();
        /// <summary>
        /// Starting a spawn combines the spawn candidates with a set of predefined commands.
        /// </summary>
        IVisualizationItem CreateInitiateSpawnStoryboard(CharacterSpawnCandidates spawnCandidates, IPredefinedCommands predefinedCommands);
        IVisualizationItem CreateEndMissionStoryboard(EndMissionVisualizationEvent feedback);
        /// <summary>
        /// A timeslice storyboard is built from one Timeslice value.
        /// </summary>
        IVisualizationItem CreateTimesliceStoryboard(Timeslice timeslice);
        IVisualizationItem CreateDespawnAgentStoryboard(AgentDespawnVisualizationEvent agentDespawnVisualizationEvent);
        IVisualizationItem CreateInitialSpawnCharacterStoryboard(IVisualAgent agent, CharacterSpawnVisualizationEvent agentSpawnVisualizationEvent);
    }
}
