/*
 * Tracks daily quest slots by index: updates are processed through a promise, slots can be read or
 * bought anew, each slot carries a new marker that can be checked and reset, and subscribers hear
 * of changes through an event.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.DailyMissions;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;

namespace RENSAREN.Client.Interfaces.Metagameplay.Progression
{
    public interface IClientDailyQuestController
    {
        /// <summary>
        /// Takes a daily quest response together with the achievement data it concerns.
        /// </summary>
        void OnDailyQuestControllerResponse(DailyQuestResponse dailyQuestControllerResponse,
                                            IAchievementData achievement);

        IPromise<bool> ProcessUpdates();
        int SlotCount { get; }
        /// <summary>
        /// Slots are addressed by index, and SlotCount gives how many there are.
        /// </summary>
        AccountDailyQuestSlotData GetSlot(int index);
        IPromise<Nothing> BuyNewDailyQuest(int index, IDailyQuestSlotData slotData);
        bool IsSlotNew(int slotIndex);
        event Action DailyQuestsUpdated;
        void ResetIsSlotNew(int slotIndex);
    }
}
