/*
 * Holds reply data for daily quest changes, where each update pairs an int slot with a ulong
 * naming its new achievement; the feedback for buying one new quest reuses that single-slot shape
 * by inheritance and adds no members.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class ProcessDailyQuestUpdateFeedback
    {
        /// <summary>
        /// A public field rather than a property, and null until assigned.
        /// </summary>
        public DailyQuestSlotUpdate[] Updates;

        public class DailyQuestSlotUpdate
        {
            private int mSlot;
            private ulong mNewAchievement;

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

            public ulong NewAchievement
            {
                get
                {
                    return mNewAchievement;
                }
                set
                {
                    mNewAchievement = value;
                }
            }
        }
    }

    public class BuyNewDailyQuestFeedback : ProcessDailyQuestUpdateFeedback.DailyQuestSlotUpdate
    {

    }
}
