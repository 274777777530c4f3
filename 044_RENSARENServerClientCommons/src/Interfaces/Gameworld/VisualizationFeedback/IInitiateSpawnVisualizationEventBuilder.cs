/*
 * Builds an InitiateSpawnVisualizationEvent from spawn candidates, such as those from
 * IPlayer.GetSpawnCandidates or GetScriptedSpawnCandidates, and from predefined scripted commands,
 * then finishes with Build.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public interface IInitiateSpawnVisualizationEventBuilder
    {
        IInitiateSpawnVisualizationEventBuilder WithSpawnCandidates(CharacterSpawnCandidates spawnCandidates);
        IInitiateSpawnVisualizationEventBuilder WithPredefinedCommands(Gameworld.Turnbased.IPredefinedCommands commands);
        InitiateSpawnVisualizationEvent Build();
    }
}
