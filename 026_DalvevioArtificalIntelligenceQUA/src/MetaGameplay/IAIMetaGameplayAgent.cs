using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay
{
    /// <summary>
    /// Interface for a metagameplay AI agent.
    /// </summary>
    public interface IAIMetaGameplayAgent
    {
        /// <summary>
        /// Gets the entity of the AI Metagameplay Agent.
        /// </summary>
        Entity Entity { get; }

        /// <summary>
        /// Components loaded by the factory and passed to the agent on creation
        /// </summary>
        AIMetaGameplayAgentComponentContext AIMetaGameplayAgentComponentContext { get; set; }

        /// <summary>
        /// Process the agents turn.
        /// Just generates actions. Those must be executed afterwards.
        /// </summary>
        /// <param name="playerTracking">Tracker object containing specific player tracking states</param>
        /// <returns>AI Skill actions to execute this round</returns>
        IAISkillAction ProcessTurn(IPlayerTracking playerTracking);
    }
}
