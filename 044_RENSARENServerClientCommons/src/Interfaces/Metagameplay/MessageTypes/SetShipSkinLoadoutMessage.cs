/*
 * Holds only a ulong skin id for the ship; unlike the character skin message, it names no ship id.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class SetShipSkinLoadoutMessage
    {
        private ulong mSkinId;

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
