using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay
{
    /// <summary>
    /// Creates all needed objects for an AI Agent.
    /// </summary>
    public interface IAIMetaGameplayAgentFactory
    {
        /// <summary>
        /// Create and load all core objects around creating a new fully functional AI Metagameplay agent.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        IAIMetaGameplayAgent CreateAgent(Entity entity);
    }
}
