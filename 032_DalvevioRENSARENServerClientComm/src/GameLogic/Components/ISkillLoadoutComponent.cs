/*
 * Contract for a component that holds an entity's skills: a settable default skill, the available
 * skills, the full set after overrides, and queries that filter either set by tag.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public interface ISkillLoadoutComponent : IInstantiableComponent
    {
        SkillDefinition CurrentDefaultSkill { get; set; }
        List<SkillDefinition> AvailableSkills { get; }
        List<SkillDefinition> AllSkillsAfterOverrides { get; }
        /// <summary>
        /// Because of params, callers can pass any number of tags, including none.
        /// </summary>
        IEnumerable<SkillDefinition> GetAllSkillsWithTag(params string[] tags);
        IEnumerable<SkillDefinition> GetAvailableSkillsWithTag(string tag);
    }
}
