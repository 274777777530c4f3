/*
 * Asks to buy a shell, with all purchase details held in one BuyMessageContext reference that is
 * null until set.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class BuyShellMessage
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
