/*
 * Builds the daily quest overview: one slot view model per slot the quest controller reports, each
 * paired with the static slot data at the same index and all sharing one new-quest-unlocked flag.
 * For each slot it watches the current achievement and that achievement's completion and claim
 * state. On each change it recounts how many slots have a quest ready to claim and stores the
 * total in CompletedDailyQuests. SpecialNotification is raised by JustUnlocked and cleared by
 * OverviewOpened. Dispose releases the slots, the bindings and the achievement factory.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.DailyQuests
{
    public class DailyQuestOverviewViewModel : IDailyQuestOverviewViewModel
    {
        public IClientDailyQuestController DailyQuestController
        {
            get { return mDailyQuestController; }
        }

        public IEnumerable<IDailyQuestSlotViewModel> Slots
        {
            get { return mSlots; }
        }

        public IObservableValue<int> CompletedDailyQuests
        {
            get { return mCompletedDailyQuests; }
        }

        public IObservableValue<bool> SpecialNotification
        {
            get { return mSpecialNotification; }
        }


        private readonly IEnumerable<IDailyQuestSlotViewModel> mSlots;
        private readonly IAchievementFactory mAchievementFactory;
        private readonly IClientDailyQuestController mDailyQuestController;
        private readonly IObservableVariable<int> mCompletedDailyQuests;
        private readonly IObservableVariable<bool> mSpecialNotification = new ObservableBool(false);

        private readonly BindingRepository mBindings = new BindingRepository();

        public DailyQuestOverviewViewModel(
            IClientDailyQuestController dailyQuestController,
            IStaticMetagameplayData metagameplayData,
            IAchievementFactory achievementFactory,
            IClientAchievementClaimHandler achievementClaimHandler)
        {
            mDailyQuestController = dailyQuestController;
            mAchievementFactory = achievementFactory;
            mCompletedDailyQuests = new ObservableInt(0);

            // A single flag handed to every slot, so all slots read and write the same value.
            var isAnyNewQuestUnlocked = new ObservableBool();

            var slots = new List<IDailyQuestSlotViewModel>();
            mSlots = slots;
            // Assumes metagameplayData.DailyQuestSlots has at least SlotCount entries, since each
            // index i is read directly.
            for (int i = 0; i < mDailyQuestController.SlotCount; i++)
            {
                var slot = new DailyQuestSlotViewModel(i, metagameplayData.DailyQuestSlots[i], achievementFactory, achievementClaimHandler, mDailyQuestController, isAnyNewQuestUnlocked);
                slots.Add(slot);

                // OnAnyCurrentAchievementChanged receives the slot's current achievement together
                // with a repository on which it registers its watches.
                mBindings.BindHierarchical(slot.CurrentAchievement, OnAnyCurrentAchievementChanged);
            }

            // Called once, after every slot binding has been registered.
            mBindings.Initialize();
        }

        public void ResetIsNew()
        {
            foreach (var slot in Slots)
            {
                slot.ResetIsNew();
            }
        }

        public void JustUnlocked()
        {
            mSpecialNotification.Value = true;
        }

        public void OverviewOpened()
        {
            mSpecialNotification.Value = false;
        }

        /// <summary>
        /// With an achievement, the recount runs on changes to its IsComplete and IsClaimed values,
        /// registered on the passed repository rather than on mBindings. With none, the slot can't
        /// be claimable, so the count is refreshed at once.
        /// </summary>
        private void OnAnyCurrentAchievementChanged(IAchievementViewModel achievement, BindingRepository bindings)
        {
            if (achievement != null)
            {
                bindings.MultiValue(achievement.IsComplete, achievement.IsClaimed, OnAnyAchievementPropertiesChanged);
            }
            else
            {
                UpdateCompletedDailyQuests();
            }
        }

        /// <summary>
        /// Both flags are ignored, because the total is rebuilt from every slot.
        /// </summary>
        private void OnAnyAchievementPropertiesChanged(bool isComplete, bool isClaimed)
        {
            UpdateCompletedDailyQuests();
        }

        private void UpdateCompletedDailyQuests()
        {
            // Example: three slots, one complete and unclaimed with its unlock achievement
            // claimed, one complete and already claimed, one without an achievement; the count is
            // 1.
            mCompletedDailyQuests.Value = mSlots.Count(ClaimableQuest);
        }

        /// <summary>
        /// A slot counts only when it has a current achievement that is complete but not yet
        /// claimed, and the slot's own unlock achievement has been claimed.
        /// </summary>
        private static bool ClaimableQuest(IDailyQuestSlotViewModel slot)
        {
            var hasAchievement = slot.CurrentAchievement.Value != null;
            return hasAchievement && slot.CurrentAchievement.Value.IsComplete.Value && !slot.CurrentAchievement.Value.IsClaimed.Value && slot.UnlockAchievement.IsClaimed.Value;
        }

        public void Dispose()
        {
            foreach (var slot in mSlots)
            {
                slot.Dispose();
            }

            mBindings.Dispose();
            // The factory came in through the constructor but is disposed here, so callers should
            // not use it after this view model is disposed.
            mAchievementFactory.Dispose();
        }
    }
}
