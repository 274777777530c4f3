/*
 * Carries a request to buy one master image, named by its string id, and whether soft currency
 * pays for it; it derives from Message.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class BuyMasterImageMessage : Message
    {
        private string mMasterImageId;
        /// <summary>
        /// Left unset, this stays false, the bool default.
        /// </summary>
        private bool mUseSoftCurrency;

        public string MasterImageId
        {
            get
            {
                return mMasterImageId;
            }
            set
            {
                mMasterImageId = value;
            }
        }

        public bool UseSoftCurrency
        {
            get
            {
                return mUseSoftCurrency;
            }
            set
            {
                mUseSoftCurrency = value;
            }
        }
        
    }
}
