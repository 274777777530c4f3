/*
 * Skill logic that listens to activities, the event system and turn phases. It looks skills up by
 * id, or by an entity plus a tag, and builds a trigger activity context for a skill id and
 * configuration. It checks whether a skill is position or AoE, whether it is unlocked for a source
 * and an executing entity, and whether it is overridden for an entity. Loadout updates and
 * default-skill refreshes each take one entity.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public interface ISkillSystem : IActivityListener, IEventSystemInterest, ITurnPhaseListener
    {
        void UpdateSkillLoadout(Entity source);

        ITriggerActivityContext GetSkillConfigurationActivityContext(int skillId, int skillConfiguration);

        SkillDefinition GetSkillById(int skillId);

        SkillDefinition GetSkillByTag(Entity entity, string tag);

        bool SkillIsPositionOrAoE(SkillDefinition skill);

        bool IsSkillUnlocked(SkillDefinition skillDefinition, Entity source, Entity executingEntity);

        bool IsSkillOverriden(Entity entity, SkillDefinition skill);

        void RefreshCurrentDefaultSkill(Entity entity);
    }
}
