/*
 * Presents one daily quest slot: it tracks which achievement the slot currently holds, whether the
 * slot is new, and a separate unlock achievement, and it lets the player claim the current reward
 * or buy a new quest. The constructor reads the slot from the controller and subscribes to
 * controller updates and to the unlock achievement's claim state. Controller updates, and each
 * claim or purchase that succeeds, lead to UpdateAchievement, which swaps the achievement view
 * model through the factory. View models obtained from the factory are handed back with Release,
 * and Dispose releases those still held and removes the subscriptions.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.DailyMissions;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.DailyQuests
{
    public class DailyQuestSlotViewModel : IDailyQuestSlotViewModel, IDisposable
    {
        /// <summary>
        /// Holds null when there is no achievement to show; UpdateAchievement decides when that
        /// happens.
        /// </summary>
        private readonly IObservableVariable<IAchievementViewModel> mCurrentAchievementViewModel = new ObservableAchievementViewModel();
        private readonly IObservableVariable<bool> mIsNew = new ObservableBool();
        private readonly AccountDailyQuestSlotData mSlot;
        private readonly IDailyQuestSlotData mStaticData;
        private readonly IAchievementFactory mAchievementAndViewModelFactory;
        private readonly IClientAchievementClaimHandler mAchievementClaimHandler;
        private readonly IClientDailyQuestController mDailyQuestController;
        /// <summary>
        /// Supplied by the caller rather than created here, so this busy flag may be shared with
        /// other view models; it stays raised for the whole of a claim or purchase request.
        /// </summary>
        private readonly IObservableVariable<bool> mIsProcessing;
        private readonly int mInternalIndex;
        private readonly IAchievementViewModel mUnlockAchievement;

        public DailyQuestSlotViewModel(int index, IDailyQuestSlotData staticData,
            IAchievementFactory achievementAndViewModelFactory, IClientAchievementClaimHandler achievementClaimHandler,
            IClientDailyQuestController dailyQuestController, IObservableVariable<bool> isProcessing)
        {
            mAchievementAndViewModelFactory = achievementAndViewModelFactory;
            mAchievementClaimHandler = achievementClaimHandler;
            mDailyQuestController = dailyQuestController;
            mIsProcessing = isProcessing;
            // Index is one-based for display while mInternalIndex stays zero-based for controller
            // calls: a constructor argument of 0 shows as 1 but still queries slot 0.
            Index = index + 1;
            mInternalIndex = index;
            mSlot = mDailyQuestController.GetSlot(index);
            mStaticData = staticData;

            mUnlockAchievement = mAchievementAndViewModelFactory.Create(staticData.UnlockAchievement);
            // Both subscriptions made here are removed again in Dispose.
            mDailyQuestController.DailyQuestsUpdated += OnDailyQuestsUpdated;
            mUnlockAchievement.IsClaimed.ValueChanged += OnUnlockAchievementClaimed;

            UpdateAchievement(mSlot.CurrentAchievement);
        }

        /// <summary>
        /// Only a change to claimed calls the controller's ProcessUpdates; a change back to false
        /// does nothing.
        /// </summary>
        private void OnUnlockAchievementClaimed(bool isClaimed)
        {
            if (isClaimed)
            {
                mDailyQuestController.ProcessUpdates();
            }
        }

        private void OnDailyQuestsUpdated()
        {
            UpdateAchievement(mSlot.CurrentAchievement);
        }

        /// <summary>
        /// Every caller passes mSlot.CurrentAchievement, so the parameter and the slot field agree.
        /// The new flag is refreshed before the early return below, so it updates even when the
        /// achievement itself stays the same.
        /// </summary>
        private void UpdateAchievement(ulong currentAchievement)
        {
            Logger.Info("DailyQuestSlotViewModel.UpdateAchievement(): currentAchievement: {0}", currentAchievement);

            mIsNew.Value = mDailyQuestController.IsSlotNew(mInternalIndex);

            if (mCurrentAchievementViewModel.Value != null)
            {
                // When the id matches, the existing view model is kept, which avoids a release and
                // re-create and avoids setting the observable to a new instance.
                if (mCurrentAchievementViewModel.Value.AchievementData.Id == mSlot.CurrentAchievement)
                    return; //no need to update this one.

                mAchievementAndViewModelFactory.Release(mCurrentAchievementViewModel.Value);
            }

            // Zero is handled as the absence of a current achievement.
            if (currentAchievement != 0)
            {
                mCurrentAchievementViewModel.Value = mAchievementAndViewModelFactory.Create(currentAchievement);
            }
            else
            {
                // With id 0, a claimed unlock achievement leaves nothing to show (null); otherwise
                // the first initial achievement is shown, so InitialAchievements must hold at
                // least one entry, because First throws on an empty sequence.
                mCurrentAchievementViewModel.Value = mUnlockAchievement.IsClaimed.Value ? null : mAchievementAndViewModelFactory.Create(mStaticData.InitialAchievements.First());
            }
        }

        /// <summary>
        /// Clears the flag in the controller for this slot and also locally, since the local value
        /// is otherwise only re-read inside UpdateAchievement.
        /// </summary>
        public void ResetIsNew()
        {
            mDailyQuestController.ResetIsSlotNew(mInternalIndex);
            mIsNew.Value = false;
        }

        public int Index { get; private set; }
        public IObservableValue<IAchievementViewModel> CurrentAchievement { get { return mCurrentAchievementViewModel; } }
        public IObservableValue<bool> IsNew { get { return mIsNew; } }
        public int BuyNewHardCurrencyPrice { get { return mStaticData.BuyNewHardCurrencyPrice; } }
        public IAchievementViewModel UnlockAchievement { get { return mUnlockAchievement; } }
        public IObservableValue<bool> IsProcessing { get { return mIsProcessing; } }

        public void ClaimReward()
        {
            // Ignores the claim while any request using this flag is in progress, so the same
            // achievement is not claimed twice.
            if (mIsProcessing.Value)
            {
                return;
            }

            Logger.Info("DailyQuestSlotViewModel.ClaimReward(): currentAchievement: {0}", mSlot.CurrentAchievement);
            mIsProcessing.Value = true;
            // The achievement is refreshed before the busy flag drops, so the new state is in
            // place when the view becomes interactive again; on error only the flag is cleared and
            // the error logged, leaving the current achievement as it was.
            mAchievementClaimHandler.ClaimAchievement(mAchievementAndViewModelFactory.GetAchievement(mSlot.CurrentAchievement))
                .Then(p => UpdateAchievement(mSlot.CurrentAchievement))
                .Then(p => mIsProcessing.Value = false)
                .OnError(p =>
                {
                    mIsProcessing.Value = false;
                    Logger.Error("DailyQuestSlotViewModel.ClaimReward(): {0}", p.Error);
                });
        }

        public void BuyNewDailyQuest()
        {
            // Raises the busy flag for the purchase; on success the slot's achievement is re-read
            // before the flag is cleared, and on error the flag is cleared and the error logged.
            mIsProcessing.Value = true;
            mDailyQuestController.BuyNewDailyQuest(mInternalIndex, mStaticData)
                .Then(p => UpdateAchievement(mSlot.CurrentAchievement))
                .Then(p => mIsProcessing.Value = false)
                .OnError(p =>
                {
                    mIsProcessing.Value = false;
                    Logger.Error("DailyQuestSlotViewModel.BuyNewDailyQuest(): {0}", p.Error);
                });
        }

        public void Dispose()
        {
            // Releases whatever achievement view model is still held, then the unlock one, and
            // detaches both handlers so this object stops receiving events.
            if (mCurrentAchievementViewModel.Value != null)
                mAchievementAndViewModelFactory.Release(mCurrentAchievementViewModel.Value);
            if (mUnlockAchievement != null)
            {
                mAchievementAndViewModelFactory.Release(mUnlockAchievement);
                mUnlockAchievement.IsClaimed.ValueChanged -= OnUnlockAchievementClaimed;
            }
            mDailyQuestController.DailyQuestsUpdated -= OnDailyQuestsUpdated;
        }
    }
}
