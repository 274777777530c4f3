/*
 * Bundles the commander agent, its team, the game world instance and the random number generator
 * so they can be passed together when a team commander is created; the readonly fields cannot be
 * reassigned after construction.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
    public class AITeamCommanderCreationContext
    {
        #region Fields
        public readonly IAIAgent CommanderAgent;
        public readonly IGameworldInstance GameworldInstance;
        public readonly IRandomNumberGenerator RandomNumberGenerator;
        public readonly IAITeam Team;
        #endregion

        #region Constructors
        /// <summary>
        /// Stores each argument as given, with no null checks, and takes the team before the world
        /// and generator.
        /// </summary>
        public AITeamCommanderCreationContext(IAIAgent commanderAgent, IAITeam team, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
        {
            CommanderAgent = commanderAgent;
            Team = team;
            GameworldInstance = gameworldInstance;
            RandomNumberGenerator = randomNumberGenerator;
        }
        #endregion
    }
}
