using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.DailyQuests
{
    /// <summary>
    /// Abstractable method of persisting and retrieving data about the daily quests
    /// </summary>
    public interface IDailyQuestPersistence
    {
        /// <summary>
        /// Make sure all slots that are defined in the quests repository are in persistance
        /// </summary>
        void EnsureAllDefinedSlots();

        /// <summary>
        /// Count of items in the persistence
        /// </summary>
        int SlotCount { get; }

        /// <summary>
        /// Get a slot from persistence
        /// </summary>
        /// <param name="index">The index of the persisted slot</param>
        /// <returns></returns>
        AccountDailyQuestSlotData GetSlot(int index);
    }
}
