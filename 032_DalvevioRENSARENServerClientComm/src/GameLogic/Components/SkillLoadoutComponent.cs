/*
 * Keeps an entity's skills in two lists, the unmodified loadout and the list after skill
 * modifications, plus the current default skill, and answers tag queries over them. Only the
 * default skill is marked for savegames, and all three carry fsIgnore.
 */
using System.Collections.Generic;
using System.Linq;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class SkillLoadoutComponent : ISkillLoadoutComponent
    {
        /// <summary>
        ///     Unmodified loadout as defined in the unit file
        /// </summary>
        [IgnoreInSavegame]
        [fsIgnore]
        public List<SkillDefinition> AvailableSkills { get; set; } = new List<SkillDefinition>();
        /// <summary>
        ///     All skills including all SkillModifications that are currently present on the entity
        /// </summary>
        [IgnoreInSavegame]
        [fsIgnore]
        public List<SkillDefinition> AllSkillsAfterOverrides { get; set; } = new List<SkillDefinition>();

        [UsedImplicitly]
        public SkillLoadoutComponent()
        {
        }

        [IncludeInSavegame]
        [fsIgnore] public SkillDefinition CurrentDefaultSkill { get; set; }

        /// <summary>
        /// Both lists are rebuilt as new lists, so adding or removing skills on the copy leaves
        /// this instance's lists unchanged.
        /// </summary>
        public object Instantiate()
        {
            return new SkillLoadoutComponent
            {
                CurrentDefaultSkill = CurrentDefaultSkill,
                AvailableSkills = AvailableSkills.ToList(),
                AllSkillsAfterOverrides = AllSkillsAfterOverrides.ToList(),
            };
        }

        /// <summary>
        /// A skill matches if it carries any of the given tags, so with no tags nothing matches.
        /// The query is lazy and reflects the list as it is when enumerated.
        /// </summary>
        public IEnumerable<SkillDefinition> GetAllSkillsWithTag(params string[] tags)
        {
            return AllSkillsAfterOverrides.Where(o => tags.Any(tag => o.Tags.Contains(tag)));
        }

        /// <summary>
        /// Searches the unmodified loadout rather than the overridden list, and takes a single tag.
        /// </summary>
        public IEnumerable<SkillDefinition> GetAvailableSkillsWithTag(string tag)
        {
            return AvailableSkills.Where(o => o.Tags.Contains(tag));
        }
    }
}
