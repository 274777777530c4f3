/*
 * Holds a character template id and a skin id, set once in the constructor and read-only
 * afterwards.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class CharacterInfo : ICharacterInfo
    {
        public CharacterInfo(int templateId, ulong skinId)
        {
            SkinId = skinId;
            TemplateId = templateId;
        }

        public int TemplateId { get; private set; }

        public ulong SkinId { get; private set; }
    }
}
