using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
    /// <summary>
    /// A team commander that is one of the team's own agents. It is verified while that agent is a
    /// member of the team it commands, and alive while the agent's entity is not dead.
    /// </summary>
    public abstract class AnAgentAITeamCommander : AnAITeamCommander, IAgentAITeamCommander
    {
        public IAIAgent CommandingAgent { get; private set; }

        public bool CommandingAgentVerified => CommandingAgent != null && AITeam.Contains(CommandingAgent);

        public bool CommandingAgentAlive => CommandingAgent != null && CommandingAgent.Entity != null && !CommandingAgent.Entity.IsAgentDead();

        protected AnAgentAITeamCommander(IAIAgent aiAgent,
                                         IAITeam aiTeam,
                                         IGameworldInstance gameworldInstance,
                                         IRandomNumberGenerator randomNumberGenerator)
            : base(aiTeam, gameworldInstance, randomNumberGenerator)
        {
            CommandingAgent = aiAgent;
        }
    }
}
