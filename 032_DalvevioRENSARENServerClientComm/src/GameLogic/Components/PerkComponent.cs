/*
 * Describes a perk: id, name, icon path, description, skill ids, bonus, malus and rage texts, and
 * int-keyed hit, crit, damage and recoil bonuses; none of it is saved, and Instantiate builds the
 * clone from these values.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class PerkComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public List<int> Skills { get; set; }

        [IgnoreInSavegame]
        public string IconPath { get; set; }

        [IgnoreInSavegame]
        public string Description { get; set; }

        [IgnoreInSavegame]
        public List<string> BoniText { get; set; }

        [IgnoreInSavegame]
        public List<string> MaliText { get; set; }

        [IgnoreInSavegame]
        public List<string> RageText { get; set; }

        [IgnoreInSavegame]
        public Dictionary<int, int> HitChanceBonus { get; set; }

        [IgnoreInSavegame]
        public Dictionary<int, int> CritChanceBonus { get; set; }

        [IgnoreInSavegame]
        public Dictionary<int, int> DamageBonus { get; set; }

        [IgnoreInSavegame]
        public Dictionary<int, int> RecoilBonus { get; set; }

        [IgnoreInSavegame]
        public int Id { get; set; }

        [IgnoreInSavegame]
        public string Name { get; set; }

        public object Instantiate()
        {
            // Lists get new copies: a null text list becomes an empty one, while a null Skills
            // stays null, so BoniText null clones to an empty list and Skills null clones to null.
            // The four bonus dictionaries are handed over as the same objects, so editing one
            // through a clone also changes the source.
            return new PerkComponent()
            {
                Skills = Skills != null ? Skills.ToList() : null,
                IconPath = IconPath,
                Description = Description,
                BoniText = BoniText != null ? BoniText.ToList() : new List<string>(),
                MaliText = MaliText != null ? MaliText.ToList() : new List<string>(),
                RageText = RageText != null ? RageText.ToList() : new List<string>(),
                Id = Id,
                Name = Name,
                HitChanceBonus = HitChanceBonus,
                CritChanceBonus = CritChanceBonus,
                DamageBonus = DamageBonus,
                RecoilBonus = RecoilBonus,
            };
        }
    }
}
