/*
 * Defines a character purchase message carrying a single buy context.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class BuyCharacterMessage
    {
        public BuyMessageContext Context
        {
            get;
            set;
        }
    }
}
