/*
 * Skill configuration selection for movement that keeps one shared config value on the entity's
 * MovementConfigStorageComponent, not a value per skill. None of the lifecycle hooks reset it.
 * DryRunOnCycle just reports the flag given at construction.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    public class MovementConfigurationSelection : ISkillConfigurationSelection
    {
        /// <summary>
        /// Marked for FullSerializer, so this private flag is saved and restored with the object.
        /// </summary>
        [fsProperty]
        private bool mDoDryRun;

        /// <summary>
        /// Leaves mDoDryRun false, so DryRunOnCycle returns false for instances built this way.
        /// </summary>
        [UsedImplicitly]
        public MovementConfigurationSelection()
        {
        }

        public MovementConfigurationSelection(bool doDryRun)
        {
            mDoDryRun = doDryRun;
        }

        /// <summary>
        /// These four hooks are empty, so a stored movement config survives execution and entity or
        /// skill changes.
        /// </summary>
        public void AfterSkillExecution(Entity sourceEntity, SkillDefinition skill)
        {
        }

        public void OnActiveEntityChanged(Entity sourceEntity, SkillDefinition skill)
        {
        }

        public void OnExecutingEntityChanged(Entity sourceEntity, SkillDefinition skill)
        {
        }

        public void OnSkillChanged(Entity sourceEntity, SkillDefinition skill)
        {
        }

        /// <summary>
        /// The definition is ignored. Without the storage component, the entry is silently dropped.
        /// </summary>
        public void Store(SkillDefinition definition, Entity entity, int entry)
        {
            MovementConfigStorageComponent storage;
            if (entity.TryGetComponent(out storage))
            {
                storage.Config = entry;
            }
        }

        /// <summary>
        /// Returns 0 when the entity lacks the storage component.
        /// </summary>
        public int GetStoredConfig(SkillDefinition definition, Entity entity)
        {
            MovementConfigStorageComponent storage;

            if (entity.TryGetComponent(out storage))
            {
                return storage.Config;
            }

            return 0;
        }

        public bool DryRunOnCycle()
        {
            return mDoDryRun;
        }
    }
}
