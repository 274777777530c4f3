using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// Remembers for each skill the configuration the player chose last, by skill id, so the
    /// skill starts with it the next time.
    /// </summary>
    public class SkillConfigStorageComponent : IInstantiableComponent
    {
        [IncludeInSavegame]
        private Dictionary<int, int> mConfigs = new Dictionary<int, int>();

        // The definitions stored in this run, by id, so the entries can be handed out by skill.
        private Dictionary<int, SkillDefinition> mDefinitions = new Dictionary<int, SkillDefinition>();

        [UsedImplicitly]
        public SkillConfigStorageComponent() {}

        public void StoreConfig(SkillDefinition definition, int entry)
        {
            mConfigs[definition.Id] = entry;
            mDefinitions[definition.Id] = definition;
        }

        /// <summary>
        /// The stored configuration of each skill whose definition was stored in this run.
        /// </summary>
        public Dictionary<SkillDefinition, int> GetEntries()
        {
            var entries = new Dictionary<SkillDefinition, int>();
            foreach (var definition in mDefinitions.Values)
            {
                entries[definition] = mConfigs[definition.Id];
            }
            return entries;
        }

        /// <summary>
        /// 0, the default configuration, for a skill without a stored one.
        /// </summary>
        public int GetConfig(SkillDefinition definition)
        {
            int entry;
            return mConfigs.TryGetValue(definition.Id, out entry) ? entry : 0;
        }

        /// <summary>
        /// The choices are runtime state, so a new instance has none.
        /// </summary>
        public object Instantiate()
        {
            return new SkillConfigStorageComponent();
        }
    }
}
