using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
namespace Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions
{
    /// <summary>
    /// Factory to create new meta skill actions
    /// </summary>
    public interface IAIMetaSkillActionFactory
    {
        /// <summary>
        /// Create an end turn AI skill action
        /// </summary>
        IAISkillAction CreateMetaEndTurnSkillAction(Entity entity);

        /// <summary>
        /// Create a move AI skill action
        /// </summary>

        IAISkillAction CreateMetaMoveSkillAction(Entity entity, Entity targetNode);

        /// <summary>
        /// Creates a skill action for any kind of skill
        /// </summary>
        IAISkillAction CreateMetaAISkillAction(Entity entity, int skillId, Entity targetEntity);
    }
}
