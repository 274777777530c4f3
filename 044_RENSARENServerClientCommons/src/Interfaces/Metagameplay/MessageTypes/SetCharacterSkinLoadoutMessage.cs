/*
 * Pairs a character id with the skin id to load out on it, both ulong, so one message changes the
 * skin of exactly one character.
 */
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class SetCharacterSkinLoadoutMessage
    {
        private ulong mCharacterId;
        private ulong mSkinId;

        public ulong CharacterId
        {
            get
            {
                return mCharacterId;
            }
            set
            {
                mCharacterId = value;
            }
        }

        public ulong SkinId
        {
            get
            {
                return mSkinId;
            }
            set
            {
                mSkinId = value;
            }
        }
    }
}
