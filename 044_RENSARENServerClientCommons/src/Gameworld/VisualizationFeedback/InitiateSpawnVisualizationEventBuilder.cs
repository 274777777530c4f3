/*
 * Stores spawn candidates and predefined commands through chained setters and builds an
 * InitiateSpawnVisualizationEvent from them. Nothing is checked, so unset values reach the event
 * as null. Values also stay on the instance for later builds.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
    public class InitiateSpawnVisualizationEventBuilder : IInitiateSpawnVisualizationEventBuilder
    {
        CharacterSpawnCandidates mSpawnCandidates;
        IPredefinedCommands mCommands;

        public IInitiateSpawnVisualizationEventBuilder WithSpawnCandidates(CharacterSpawnCandidates spawnCandidates)
        {
            mSpawnCandidates = spawnCandidates;
            return this;
        }

        public IInitiateSpawnVisualizationEventBuilder WithPredefinedCommands(IPredefinedCommands commands)
        {
            mCommands = commands;
            return this;
        }

        public InitiateSpawnVisualizationEvent Build()
        {
            return new InitiateSpawnVisualizationEvent(mSpawnCandidates, mCommands);
        }
    }
}
