/*
 * Describes a skinnable content item with character stats: hitpoints, movement range, faction,
 * descriptive texts and skills. The skills appear both as a sequence and as three named slots for
 * base, super and ultimate skill.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content {
    public interface ICharacterContentViewModel : ISkinnableContentViewModel {
        IEnumerable<ISkillContentViewModel> Skills { get; }
        int Hitpoints { get; }
        int MovementRange { get; }
        IFactionContentViewModel Faction { get; }
        string LongDescription { get; }
        string Statement { get; }
        string Role { get; }
        /// <summary>
        /// The base skill's damage is a string here, while ISkillContentViewModel gives Damage as
        /// an integer.
        /// </summary>
        string BaseSkillDamage { get; }

        ISkillContentViewModel BaseSkill { get; }
        ISkillContentViewModel SuperSkill { get; }
        ISkillContentViewModel UltimateSkill { get; }
    }
}
