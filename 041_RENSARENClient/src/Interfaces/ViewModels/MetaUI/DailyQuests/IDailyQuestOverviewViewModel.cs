/*
 * Presents daily quests as slot view models backed by a daily quest controller, with an observable
 * count of completed quests and a special notification flag. Three void calls signal clearing new
 * marks, a fresh unlock, and the overview being opened.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests {
    public interface IDailyQuestOverviewViewModel : IDisposable {
        IClientDailyQuestController DailyQuestController { get; }
        IEnumerable<IDailyQuestSlotViewModel> Slots { get; }
        IObservableValue<int> CompletedDailyQuests { get; }
        IObservableValue<bool> SpecialNotification { get; }

        void ResetIsNew();
        void JustUnlocked();
        void OverviewOpened();
    }
}
