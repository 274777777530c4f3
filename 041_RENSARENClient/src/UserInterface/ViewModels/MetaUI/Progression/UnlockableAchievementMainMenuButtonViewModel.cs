/*
 * Drives a main menu button from up to three achievements: one that shows it, one that unlocks it
 * and one that hides it again. Each id is resolved against the adapter's achievements at
 * construction into a claimed flag, then kept current through the adapter's claim event until
 * Dispose unsubscribes. The button is visible when shown and not hidden, unlocked mirrors the
 * unlock flag, and a click runs the unlocked action or passes the unlock id to the locked action.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using System;
using System.Linq;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Progression
{
    public class UnlockableAchievementMainMenuButtonViewModel : IUnlockableMainMenuButtonViewModel
    {
        private readonly Action mUnlockedAction;
        private readonly Action<long> mLockedAction;
        public long ShowOnAchievement { get; private set; }
        public long UnlockOnAchievement { get; private set; }
        public long HideOnAchievement { get; private set; }

        private readonly ObservableBool mShowObservable;
        private readonly ObservableBool mUnlockObservable;
        private readonly ObservableBool mHideObservable;

        private readonly ObservableBool mIsButtonVisible;
        public IObservableValue<bool> IsButtonVisible { get { return mIsButtonVisible; } }

        private readonly ObservableBool mIsButtonUnlocked;
        public IObservableValue<bool> IsButtonUnlocked { get { return mIsButtonUnlocked; } }

        private readonly IAchievementServiceAdapter mAchievementServiceAdapter;

        /// <summary>
        /// Uses no-op actions, so clicks do nothing in either state.
        /// </summary>
        public UnlockableAchievementMainMenuButtonViewModel(IAchievementServiceAdapter achievementServiceAdapter,
            long showOnAchievement, long unlockOnAchievement, long hideOnAchievement)
            : this(achievementServiceAdapter, showOnAchievement, unlockOnAchievement, hideOnAchievement, () => { }, l => { })
        {
        }

        public UnlockableAchievementMainMenuButtonViewModel(IAchievementServiceAdapter achievementServiceAdapter,
            long showOnAchievement, long unlockOnAchievement, long hideOnAchievement, Action unlockedAction, Action<long> lockedAction)
        {
            mAchievementServiceAdapter = achievementServiceAdapter;
            mUnlockedAction = unlockedAction;
            mLockedAction = lockedAction;

            var achievementList = mAchievementServiceAdapter.GetAllAchievements();
            // This only warns; an empty or missing list causes a failure later, and only if some
            // id is above zero, when the lookup throws.
            if (achievementList == null || !achievementList.Any())
                Logger.Warning("UnlockableAchievementMainMenuButtonViewModel.UnlockableAchievementMainMenuButtonViewModel(): Could not find any cached achievements, if you have locked worldmapbuttons, prepare for an exception.");

            ShowOnAchievement = showOnAchievement;
            UnlockOnAchievement = unlockOnAchievement;
            HideOnAchievement = hideOnAchievement;

            try
            {
                // An id of zero or less means there is no condition, so the button shows. A
                // positive id that no achievement carries makes First throw; the error is logged
                // and rethrown, so construction fails.
                var show = ShowOnAchievement > 0 ? achievementList.First(a => a.ServiceId == ShowOnAchievement).IsClaimed : true;
                mShowObservable = new ObservableBool(show);
            }
            catch (Exception e)
            {
                Logger.Error("UnlockableAchievementMainMenuButtonViewModel.UnlockableAchievementMainMenuButtonViewModel(): ShowOnAchievement with ID={0} Achievement not available in AchievementServiceAdapter.", ShowOnAchievement);
                throw;
            }

            try
            {
                // No unlock condition means the button is unlocked from the start.
                var unlock = UnlockOnAchievement > 0 ? achievementList.First(a => a.ServiceId == UnlockOnAchievement).IsClaimed : true;
                mUnlockObservable = new ObservableBool(unlock);
            }
            catch (Exception e)
            {
                Logger.Error("UnlockableAchievementMainMenuButtonViewModel.UnlockableAchievementMainMenuButtonViewModel(): UnlockOnAchievement with ID={0} Achievement not available in AchievementServiceAdapter.", UnlockOnAchievement);
                throw;
            }

            try
            {
                // Unlike show and unlock, a missing hide condition defaults to false, so the
                // button is not hidden.
                var hide = HideOnAchievement > 0 ? achievementList.First(a => a.ServiceId == HideOnAchievement).IsClaimed : false;
                mHideObservable = new ObservableBool(hide);
            }
            catch (Exception e)
            {
                Logger.Error("UnlockableAchievementMainMenuButtonViewModel.UnlockableAchievementMainMenuButtonViewModel(): HideOnAchievement with ID={0} Achievement not available in AchievementServiceAdapter.", HideOnAchievement);
                throw;
            }

            mAchievementServiceAdapter.OnAchievementClaimed += OnAchievementCompleted;

            // Created after the three source flags, so UpdateExposedObservables, which reads them
            // all, can fill them at once.
            mIsButtonVisible = new ObservableBool();
            mIsButtonUnlocked = new ObservableBool();
            UpdateExposedObservables();
        }

        private void OnAchievementCompleted(IAchievement achievement)
        {
            // One achievement may match several ids and updates each of them; each flag takes
            // IsClaimed as reported, so a later false would clear it.
            if (ShowOnAchievement > 0 && achievement.ServiceId == ShowOnAchievement)
                mShowObservable.Value = achievement.IsClaimed;
            if (UnlockOnAchievement > 0 && achievement.ServiceId == UnlockOnAchievement)
                mUnlockObservable.Value = achievement.IsClaimed;
            if (HideOnAchievement > 0 && achievement.ServiceId == HideOnAchievement)
                mHideObservable.Value = achievement.IsClaimed;

            UpdateExposedObservables();
        }

        private void UpdateExposedObservables()
        {
            // Example: with show id 10 claimed and hide id 12 not claimed, the button is visible;
            // once 12 is claimed it hides, even though 10 stays claimed.
            mIsButtonVisible.Value = mShowObservable.Value && !mHideObservable.Value;
            mIsButtonUnlocked.Value = mUnlockObservable.Value;
        }

        public void UnlockableOnClick()
        {
            // Reads the exposed unlocked flag, which matches the unlock flag after every update.
            if (mIsButtonUnlocked.Value)
                mUnlockedAction();
            else
                mLockedAction(UnlockOnAchievement);
        }

        public void Dispose()
        {
            // Unsubscribing stops the adapter from holding a reference to this view model and
            // updating it after disposal.
            mAchievementServiceAdapter.OnAchievementClaimed -= OnAchievementCompleted;
        }
    }
}
