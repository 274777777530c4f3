/*
 * Queues the achievements that are complete but not yet claimed and hands them out one at a time.
 * The constructor takes a snapshot of the qualifying view models and immediately advances, so the
 * first entry is published at once, or onFinish runs during construction if none qualify. Each
 * later GetNextUnclaimedAchievement call moves the front entry into the observable value and
 * updates the count of entries still waiting. Changes to the source list after construction are
 * not seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Observables;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Progression
{
    public class FactionTrophyClaimQueueViewModel : IFactionTrophyClaimQueueViewModel
    {
        private readonly List<IAchievementViewModel> mAchievementViewModels = null;
        private readonly Action mOnFinish;
        private readonly IObservableVariable<IAchievementViewModel> mNextUnclaimedAchievement;
        /// <summary>
        /// Counts the entries left behind the one being shown. For example, three queued entries
        /// give a count of 2 once the first is shown. The count stays 0 after the queue empties.
        /// </summary>
        private int mUnclaimedAchievementsCount;

        public int UnclaimedAchievementsCount
        {
            get
            {
                return mUnclaimedAchievementsCount;
            }
        }

        public IObservableValue<IAchievementViewModel> NextUnclaimedAchievement
        {
            get
            {
                return mNextUnclaimedAchievement;
            }
        }

        public FactionTrophyClaimQueueViewModel(IAchievementListViewModel achievementListViewModel, Action onFinish)
        {
            // Takes a snapshot with ToList, so later claims or completions in the source list do
            // not change this queue.
            mAchievementViewModels = achievementListViewModel.AchievementViewModels.Where(
                a => a.IsClaimed.Value == false && a.IsComplete.Value == true
                ).ToList();

            mOnFinish = onFinish;
            mNextUnclaimedAchievement = new ObservableAchievementViewModel(null);

            // May call onFinish before the constructor returns when no achievement qualifies.
            this.GetNextUnclaimedAchievement();
        }

        public void GetNextUnclaimedAchievement()
        {
            IAchievementViewModel nextUnclaimedAchievement = mAchievementViewModels.FirstOrDefaultAotCompatible();
            mNextUnclaimedAchievement.Value = nextUnclaimedAchievement;

            if (nextUnclaimedAchievement == null)
            {
                // Runs on every call once the queue is empty, not only the first time.
                mOnFinish();
            }
            else
            {
                mAchievementViewModels.Remove(nextUnclaimedAchievement);
                mUnclaimedAchievementsCount = mAchievementViewModels.Count;
            }
        }
    }
}
