/*
 * Represents one daily quest slot by index with its current achievement and observable new and
 * processing flags. A slot can claim its reward, buy a replacement quest at
 * BuyNewHardCurrencyPrice, or clear its new mark.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests {
    public interface IDailyQuestSlotViewModel : IDisposable {
        int Index { get; }
        IObservableValue<IAchievementViewModel> CurrentAchievement { get; }
        IObservableValue<bool> IsNew { get; }
        int BuyNewHardCurrencyPrice { get; }
        IAchievementViewModel UnlockAchievement { get; }
        IObservableValue<bool> IsProcessing { get; }

        void ClaimReward();
        void BuyNewDailyQuest();
        void ResetIsNew();
    }
}
