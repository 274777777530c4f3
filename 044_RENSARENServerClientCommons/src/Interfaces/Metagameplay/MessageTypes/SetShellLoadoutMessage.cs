/*
 * Mirrors the character loadout message for shells: a replace flag plus old and new shell ids,
 * each with its own setter.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class SetShellLoadoutMessage
    {
        private bool mReplacesShell;
        /// <summary>
        /// Nothing keeps this in step with ReplacesShell, so a caller must set both consistently.
        /// </summary>
        private ulong mOldShellId;
        private ulong mNewShellId;

        public bool ReplacesShell
        {
            get
            {
                return mReplacesShell;
            }
            set
            {
                mReplacesShell = value;
            }
        }

        public ulong OldShellId
        {
            get
            {
                return mOldShellId;
            }
            set
            {
                mOldShellId = value;
            }
        }

        public ulong NewShellId
        {
            get
            {
                return mNewShellId;
            }
            set
            {
                mNewShellId = value;
            }
        }
    }
}
