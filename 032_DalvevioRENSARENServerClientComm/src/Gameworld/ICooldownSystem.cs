using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// This systems maintains the cooldown timings for characters and skills.
    /// </summary>
    public interface ICooldownSystem : ITurnPhaseListener
    {
        /// <summary>
        /// Cooldown check only; costs and conditions are evaluated separately by the dry runner.
        /// </summary>
        bool IsSkillOnCooldown( Entity entity, int skillId );

        /// <summary>
        /// To be used for skill cost definitons.
        /// Changes the remaning cooldowns based on a cost action.
        /// </summary>
        /// <param name="entity">Entity to be modified.</param>
        /// <param name="skillId">SkillId to be modified.</param>
        /// <param name="cooldownIncrease">Increment the cooldown by this amount.</param>
        void IncreaseCooldownFromCosts(Entity entity, int skillId, int cooldownIncrease);
        /// <summary>
        /// Changes the cooldowns for all skills of the target entity.
        /// </summary>
        void ModifyCooldowns(Entity entity, int delta);
        /// <summary>
        /// Changes the cooldown for one distinct skill of the target entity.
        /// </summary>
        void ModifyCooldown(Entity entity, int skillid, int delta);
    }
}
