/*
 * Stores and returns an integer configuration entry per skill definition and entity. It is
 * notified after a skill executes and when the active entity, the executing entity or the skill
 * changes. DryRunOnCycle returns a bool and takes no arguments.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public interface ISkillConfigurationSelection
    {
        int GetStoredConfig(SkillDefinition definition, Entity entity);

        void AfterSkillExecution(Entity sourceEntity, SkillDefinition skill);

        void OnActiveEntityChanged(Entity sourceEntity, SkillDefinition skill);

        void OnExecutingEntityChanged(Entity sourceEntity, SkillDefinition skill);

        void OnSkillChanged(Entity sourceEntity, SkillDefinition skill);

        void Store(SkillDefinition definition, Entity entity, int entry);

        bool DryRunOnCycle();
    }
}
