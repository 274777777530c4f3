/*
 * Describes a character loadout change as a flag saying whether an existing character is replaced,
 * plus old and new character ids as ulongs.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class SetCharacterLoadoutMessage
    {
        private bool mReplacesCharacter;
        /// <summary>
        /// Its setter is independent of ReplacesCharacter, so nothing here ties this id to the
        /// flag; unset, it stays 0.
        /// </summary>
        private ulong mOldCharacterId;
        private ulong mNewCharacterId;

        public bool ReplacesCharacter
        {
            get
            {
                return mReplacesCharacter;
            }
            set
            {
                mReplacesCharacter = value;
            }
        }

        public ulong OldCharacterId
        {
            get
            {
                return mOldCharacterId;
            }
            set
            {
                mOldCharacterId = value;
            }
        }

        public ulong NewCharacterId
        {
            get
            {
                return mNewCharacterId;
            }
            set
            {
                mNewCharacterId = value;
            }
        }
    }
}
