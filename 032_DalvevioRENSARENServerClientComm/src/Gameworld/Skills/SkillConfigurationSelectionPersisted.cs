using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills
{
    /// <summary>
    /// Keeps a config entry per skill definition in the entity's SkillConfigStorageComponent. Four
    /// public flags choose which lifecycle hooks write DEFAULT_INDEX back through Store.
    /// </summary>
    public class SkillConfigurationSelectionPersisted : ISkillConfigurationSelection
    {
        /// <summary>
        /// Same value GetStoredConfig returns when no storage is found, so a reset entry and a
        /// missing one read back identically.
        /// </summary>
        private const int DEFAULT_INDEX = 0;
        /// <summary>
        /// All four flags default to false, so an instance from the parameterless constructor never
        /// resets.
        /// </summary>
        public bool ResetAfterSkillExecution;
        public bool ResetOnActiveEntityChanged;
        public bool ResetOnExecutingEntityChanged;
        public bool ResetOnSkillChanged;

        [UsedImplicitly]
        public SkillConfigurationSelectionPersisted()
        {
        }

        #region Implementation of ISkillConfigurationSelection

        /// <summary>
        /// Only this hook is virtual; the other three cannot be overridden.
        /// </summary>
        public virtual void AfterSkillExecution(Entity sourceEntity, SkillDefinition skill)
        {
            if (ResetAfterSkillExecution)
            {
                ResetSkillConfig(skill, sourceEntity);
            }
        }

        public void OnActiveEntityChanged(Entity sourceEntity, SkillDefinition skill)
        {
            if (ResetOnActiveEntityChanged)
            {
                ResetSkillConfig(skill, sourceEntity);
            }
        }

        public void OnExecutingEntityChanged(Entity sourceEntity, SkillDefinition skill)
        {
            if (ResetOnExecutingEntityChanged)
            {
                ResetSkillConfig(skill, sourceEntity);
            }
        }

        public void OnSkillChanged(Entity sourceEntity, SkillDefinition skill)
        {
            if (ResetOnSkillChanged)
            {
                ResetSkillConfig(skill, sourceEntity);
            }
        }

        /// <summary>
        /// A null entity, or one without SkillConfigStorageComponent, makes this a no-op rather
        /// than an error.
        /// </summary>
        public virtual void Store(SkillDefinition definition, Entity entity, int entry)
        {
            SkillConfigStorageComponent storage;
            if(entity != null && entity.TryGetComponent(out storage))
            {
                storage.StoreConfig(definition, entry);
            }
        }

        /// <summary>
        /// Falls back to 0 for a null entity or missing storage component.
        /// </summary>
        public virtual int GetStoredConfig(SkillDefinition definition, Entity entity)
        {
            SkillConfigStorageComponent storage;

            if (entity != null && entity.TryGetComponent(out storage))
            {
                return storage.GetConfig(definition);
            }

            return 0;
        }

        /// <summary>
        /// Always true here; MovementConfigurationSelection instead makes this configurable.
        /// </summary>
        public virtual bool DryRunOnCycle()
        {
            return true;
        }

        /// <summary>
        /// Goes through the virtual Store, so a subclass overriding Store also changes how resets
        /// are written.
        /// </summary>
        private void ResetSkillConfig(SkillDefinition definition, Entity entity)
        {
            Store(definition, entity, DEFAULT_INDEX);
        }

        #endregion


    }
}
