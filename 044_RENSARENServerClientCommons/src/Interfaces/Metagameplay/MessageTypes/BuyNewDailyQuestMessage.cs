/*
 * Asks for a new daily quest in the slot given by an int; the setter stores any value as given.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class BuyNewDailyQuestMessage
    {
        private int mSlot;

        public int Slot
        {
            get
            {
                return mSlot;
            }
            set
            {
                mSlot = value;
            }
        }
    }
}
