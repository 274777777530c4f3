/*
 * Sets the master image by ulong id and carries a session hash string with it, whereas
 * BuyMasterImageMessage names images by string.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class UpdateMasterImageMessage
    {
        private ulong mImageId;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string mSessionHash;

        public ulong ImageId
        {
            get
            {
                return mImageId;
            }
            set
            {
                mImageId = value;
            }
        }

        public string SessionHash
        {
            get
            {
                return mSessionHash;
            }
            set
            {
                mSessionHash = value;
            }
        }
    }
}
