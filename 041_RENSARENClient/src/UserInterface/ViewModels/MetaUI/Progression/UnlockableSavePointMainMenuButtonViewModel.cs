/*
 * Drives a main-menu button whose visibility and unlocked state follow the account's last tutorial
 * save point. Three thresholds decide when it appears, unlocks and disappears again. The
 * constructor evaluates them once against the current save point and then re-evaluates on every
 * save point change until Dispose. A click runs the unlocked action, or passes the associated
 * achievement id to the locked action.
 */
namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Progression
{
    using System;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;

    public class UnlockableSavePointMainMenuButtonViewModel : IUnlockableMainMenuButtonViewModel, IDisposable
    {
        private readonly ObservableBool mIsButtonVisible;

        private readonly ObservableBool mIsButtonUnlocked;

        private readonly ObservableBool mIsButtonHidden;

        /// <summary>
        /// A threshold of zero or below disables that rule: always shown, always unlocked, or never
        /// hidden.
        /// </summary>
        private readonly int mShowAtSavePoint;
        private readonly int mUnlockAtSavePoint;
        private readonly int mHideAtSavePoint;

        private readonly long mAssociatedAchievement;

        private readonly Action mUnlockedAction;
        private readonly Action<long> mLockedAction;

        private readonly IAccountMetaDataViewModel mAccountMetaDataViewModel;

        public UnlockableSavePointMainMenuButtonViewModel(IAccountMetaDataViewModel accountMetaDataViewModel,
            int showAtSavePoint,
            int unlockAtSavePoint,
            int hideAtSavePoint,
            long associatedAchievement,
            Action unlockedAction,
            Action<long> lockedAction)
        {
            mShowAtSavePoint = showAtSavePoint;
            mUnlockAtSavePoint = unlockAtSavePoint;
            mHideAtSavePoint = hideAtSavePoint;

            mAssociatedAchievement = associatedAchievement;
            mUnlockedAction = unlockedAction;
            mLockedAction = lockedAction;
            // Subscribed here and removed in Dispose.
            mAccountMetaDataViewModel = accountMetaDataViewModel;
            accountMetaDataViewModel.LastTutorialSavePoint.ValueChanged += OnSavePointChanged;

            // These starting values are overwritten at once by the evaluation at the end of the
            // constructor.
            mIsButtonVisible = new ObservableBool(true);
            mIsButtonUnlocked = new ObservableBool(true);

            UpdateObservablesForSavePoint(accountMetaDataViewModel.LastTutorialSavePoint.Value);
        }

        private void UpdateObservablesForSavePoint(int savePoint)
        {
            // For example, with show 2, unlock 5 and hide 10, save point 3 gives visible and
            // locked, save point 6 gives visible and unlocked, and save point 10 gives hidden but
            // still unlocked.
            bool shouldBeVisible = mShowAtSavePoint <= 0 || savePoint >= mShowAtSavePoint;
            bool shouldBeUnlocked = mUnlockAtSavePoint <= 0 || savePoint >= mUnlockAtSavePoint;
            bool shouldBeHidden = mHideAtSavePoint > 0 && savePoint >= mHideAtSavePoint;

            // Hiding overrides showing once the hide threshold is reached.
            mIsButtonVisible.Value = shouldBeVisible && !shouldBeHidden;
            mIsButtonUnlocked.Value = shouldBeUnlocked;
        }

        private void OnSavePointChanged(int newSavePoint)
        {
            UpdateObservablesForSavePoint(newSavePoint);
        }

        public void Dispose()
        {
            mAccountMetaDataViewModel.LastTutorialSavePoint.ValueChanged -= OnSavePointChanged;
        }

        public IObservableValue<bool> IsButtonVisible { get { return mIsButtonVisible; } }
        public IObservableValue<bool> IsButtonUnlocked { get { return mIsButtonUnlocked; } }

        /// <summary>
        /// Reads the stored unlocked flag, so a click reflects the last save point evaluated.
        /// </summary>
        public void UnlockableOnClick()
        {
            if (mIsButtonUnlocked.Value)
                mUnlockedAction.Invoke();
            else
                mLockedAction.Invoke(mAssociatedAchievement);
        }
    }
}
