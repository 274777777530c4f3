/*
 * Looks up aether shell, character and core definitions by id in the shared StaticGameData
 * instance. Each lookup returns the first match, or null when no id matches.
 */
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
    public class StaticGameDataHelper : IStaticGameDataHelper
    {
        public ISkillData GetAetherShellSkillDataFromStaticData(ulong shellId)
        {
            return StaticGameData.Instance.AetherShells.FirstOrDefaultAotCompatible(s => s.Id == shellId);
        }

        public ICharacterData GetCharacterDataFromStaticData(ulong characterId)
        {
            return StaticGameData.Instance.Characters.FirstOrDefaultAotCompatible(c => c.Id == characterId);
        }

        public ICoreData GetCoreDataFromStaticData(ulong shipId)
        {
            // The shipId argument is compared with the Id of core entries.
            return StaticGameData.Instance.Cores.FirstOrDefaultAotCompatible(s => s.Id == shipId);
        }

    }
}
