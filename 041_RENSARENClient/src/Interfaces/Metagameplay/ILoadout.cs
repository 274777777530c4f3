/*
 * Loadout snapshot made of one core, plus sequences of character data and of aether shell skill
 * data, all using shared gameworld types.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface ILoadout
    {
        ICoreData Core { get; }
        IEnumerable<ICharacterData> Characters { get; }
        IEnumerable<ISkillData> AetherShells { get; }
    }
}
