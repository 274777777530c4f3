/*
 * Creates and destroys AI agents for gameworld entities and exposes the skill action factory.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
    public interface IAIAgentFactory
    {
        IAISkillActionFactory AISkillActionFactory { get; }
        IAIAgent CreateAgent(Entity entity);
        void DestroyAgent(IAIAgent aiAgent);
    }
}
