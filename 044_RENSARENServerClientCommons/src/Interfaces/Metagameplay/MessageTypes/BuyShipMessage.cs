/*
 * Requests a ship purchase; every detail sits in the single BuyMessageContext, which stays null
 * unless assigned.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class BuyShipMessage
    {
        private BuyMessageContext mContext;

        public BuyMessageContext Context
        {
            get
            {
                return mContext;
            }
            set
            {
                mContext = value;
            }
        }
    }
}
