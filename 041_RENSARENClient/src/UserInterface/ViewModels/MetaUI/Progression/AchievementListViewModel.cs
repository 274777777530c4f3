/*
 * Builds and maintains the list of achievement view models shown in the progression UI, plus
 * derived counters for visible, completed and unclaimed achievements. At construction it turns
 * every achievement from the service adapter into a view model, dropping those with no static data
 * or marked hidden. It then listens for achievement updates and either refreshes the matching view
 * model or adds a new one. After each change it recomputes the completed count and the unclaimed
 * flag. The total count is raised only by the factory callback when a view model is actually
 * created.
 */
namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Progression
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalvevio.Core.Compatibility.Functional;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

    public class AchievementListViewModel : IAchievementListViewModel, IDisposable
    {
        #region Private Serialized Fields

        private readonly IObservableCollection<IAchievementViewModel> mAchievementViewModels;

        private readonly AchievementContainer mAchievementContainer;
        private readonly IPresentationData mPresentationData;
        private readonly IAchievementServiceAdapter mAchievementServiceAdapter;
        private readonly ICollection<IAchievement> mAllAchievements;

        /// <summary>
        /// Counts created view models, not raw achievements. For example, 10 achievements with 2
        /// hidden give a total of 8.
        /// </summary>
        private readonly IObservableVariable<int> mAchievementCount;
        private readonly IObservableVariable<int> mAchievementsCompletedCount;
        private readonly IObservableVariable<bool> mHasUnclaimedAchievements = new ObservableBool();

        #endregion

        #region Constructors

        public AchievementListViewModel(IAchievementServiceAdapter achievementServiceAdapter, AchievementContainer achievementContainer, IPresentationData presentationData)
        {
            mAchievementContainer = achievementContainer;
            mPresentationData = presentationData;
            mAllAchievements = achievementServiceAdapter.GetAllAchievements();

            mAchievementsCompletedCount = new ObservableInt();
            mAchievementCount = new ObservableInt();
            
            // The Select runs inside ToList before the field is assigned, so every lookup in
            // ConvertAchievement sees a null collection and creates a new view model.
            mAchievementViewModels = new ObservableCollection<IAchievementViewModel>(
                mAllAchievements.Select(ConvertAchievement)
                .NotNull()
                .ToList());

            // Runs before the update handler is attached, so the counters are correct before any
            // update arrives.
            UpdateObservables();

            mAchievementServiceAdapter = achievementServiceAdapter;
            mAchievementServiceAdapter.OnAchievementUpdated += HandleAchievementUpdated;
        }

        #endregion

        #region Public Interface IAchievementListViewModel

        public IObservableCollection<IAchievementViewModel> AchievementViewModels
        {
            get { return mAchievementViewModels; }
        }

        public IObservableValue<int> AchievementsCompleted
        {
            get { return mAchievementsCompletedCount; }
        }

        public IObservableValue<int> AchievementsTotal
        {
            get { return mAchievementCount; }
        }

        public IObservableValue<bool> HasUnclaimedAchievements
        {
            get { return mHasUnclaimedAchievements; }
        }

        #endregion

        #region Private/Protected Methods

        /// <summary>
        /// Updates for hidden or unknown achievements are dropped because the conversion returns
        /// null for them.
        /// </summary>
        private void HandleAchievementUpdated(IAchievement achievement)
        {
            IAchievementViewModel achievementViewModel = ConvertAchievement(achievement);

            if (achievementViewModel == null)
            {
                return;
            }

            // A newly created view model is not in the collection yet and gets added here. An
            // existing one is only refreshed below.
            if (!mAchievementViewModels.Contains(achievementViewModel))
            {
                mAchievementViewModels.Add(achievementViewModel);
            }

            // For a new view model this repeats the Update already done by the factory, which has
            // no further effect.
            achievementViewModel.Update(achievement);

            UpdateObservables();
        }

        private void UpdateObservables()
        {

            UpdateCompletedAchievements();
            UpdateUnclaimedAchievements();
        }

        private void UpdateUnclaimedAchievements()
        {
            mHasUnclaimedAchievements.Value = mAchievementViewModels.Any(IsUnclaimed);
        }

        private void UpdateCompletedAchievements()
        {
            // For example, 3 complete out of 8 view models sets this to 3, whatever the total
            // counter says.
            mAchievementsCompletedCount.Value = mAchievementViewModels.Count(a => a.IsComplete.Value);
        }

        /// <summary>
        /// True only for achievements that are complete but not yet claimed. An incomplete
        /// achievement never counts, whatever its claim flag.
        /// </summary>
        private static bool IsUnclaimed(IAchievementViewModel a)
        {
            return a.IsComplete.Value && !a.IsClaimed.Value;
        }

        /// <summary>
        /// An existing view model with the same ServiceId is reused. Only when none exists does the
        /// factory run, and it invokes the count increment only if it succeeds.
        /// </summary>
        private IAchievementViewModel ConvertAchievement(IAchievement achievement)
        {
            return
                GetAchievementViewModel(achievement) ??
                CreateAchievementViewModel(achievement, () => mAchievementCount.Value++);
        }

        private AchievementViewModel GetAchievementViewModel(IAchievement achievement)
        {
            // SingleOrDefault throws if two view models share a ServiceId. The null-conditional
            // covers the constructor, where the collection is still unassigned.
            return (AchievementViewModel)mAchievementViewModels?.SingleOrDefault(a => a.ServiceId == achievement.ServiceId);
        }

        private AchievementViewModel CreateAchievementViewModel(IAchievement achievement, System.Action incrementVisibleAchievementCountAction)
        {
            return AchievementViewModel.CreateAchievementViewModel(mAchievementContainer, mPresentationData, achievement, incrementVisibleAchievementCountAction, false);
        }

        /// <summary>
        /// Clears the shared collection before detaching the handler, so any bound UI sees an empty
        /// list.
        /// </summary>
        public void Dispose()
        {
            mAchievementViewModels.Clear();
            mAchievementServiceAdapter.OnAchievementUpdated -= HandleAchievementUpdated;
        }

        #endregion
    }
}
