using System;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Progression;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    public class MainGoalDisplayViewModel : IMainGoalDisplayViewModel, IDisposable
    {
        private readonly IAchievementServiceAdapter mAchievementServiceAdapter;
        private readonly IStaticData mStaticData;
        private readonly IClientAchievementClaimHandler mClientAchievementClaimHandler;

        #region IMainGoalDisplayViewModel

        public IObservableValue<bool> HasActiveMainGoal
        {
            get { return mHasActiveMainGoalObservable; }
        }
        public IStaticGameDataHelper StaticGameDataHelper { get; set; }

        #endregion

        private readonly ObservableAchievementViewModel mActiveAchievementViewModel;
        private readonly ObservableCollection<IAchievementViewModel> mActiveReferencedAchievementViewModels;
        private readonly ObservableFloat mProgressObservable;
        private readonly ObservableString mProgressStringObservable;
        /// <summary>
        /// True from the moment a claim is sent until its promise resolves or fails.
        /// </summary>
        private readonly IObservableVariable<bool> mIsClaiming = new ObservableBool(false);
        private readonly ObservableBool mHasActiveMainGoalObservable;
        private readonly IObservableVariable<bool> mIsNextMainGoalAvailable = new ObservableBool(false);

        public MainGoalDisplayViewModel(IAchievementServiceAdapter achievementServiceAdapter,
            IStaticData staticData,
            IClientAchievementClaimHandler clientAchievementClaimHandler,
            IStaticGameDataHelper staticGameDataHelper)
        {
            StaticGameDataHelper = staticGameDataHelper;

            mAchievementServiceAdapter = achievementServiceAdapter;
            mHasActiveMainGoalObservable = new ObservableBool();
            mActiveAchievementViewModel = new ObservableAchievementViewModel();
            mActiveReferencedAchievementViewModels = new ObservableCollection<IAchievementViewModel>(new System.Collections.Generic.List<IAchievementViewModel>());
            mStaticData = staticData;
            mClientAchievementClaimHandler = clientAchievementClaimHandler;
            
            // These handlers stay attached until Dispose removes them.
            mAchievementServiceAdapter.OnAchievementCompleted += OnAchievementCompleted;
            mAchievementServiceAdapter.OnAchievementUpdated += OnAchievementUpdated;

            mProgressObservable = new ObservableFloat(0.0f);
            mProgressStringObservable = new ObservableString("0/0");

            // Selecting here gives the bindings a goal, the referenced list and progress as soon
            // as the object exists.
            SelectFirstIncompleteMainGoal();
        }

        #region MainGoal AchievementServiceAdapter Callback

        void OnAchievementUpdated(IAchievement achievement)
        {
            // The active goal is refreshed only when its ServiceId matches, but the referenced
            // list is always checked, because the achievement may be one of its entries.
            if (mActiveAchievementViewModel.Value != null)
            {
                if (achievement.ServiceId == mActiveAchievementViewModel.Value.ServiceId)
                {
                    mActiveAchievementViewModel.Value.Update(achievement);
                }
            }
            UpdateReferencedAchievements(achievement);
        }

        void UpdateProgress()
        {
            // Example: 5 referenced achievements with 2 complete give "2/5" and 0.4; an empty list
            // gives "0/0" and 0.
            var completed = mActiveReferencedAchievementViewModels.Count(a => a.IsComplete.Value);
            var total = mActiveReferencedAchievementViewModels.Count();
            mProgressStringObservable.Value = string.Format("{0}/{1}", completed, total);
            // The total > 0 check avoids dividing by zero when the goal references nothing.
            mProgressObservable.Value = total > 0 ? (float) completed/total : 0;
        }

        void OnAchievementCompleted(IAchievement achievement)
        {
            if (mActiveAchievementViewModel.Value != null)
            {
                // The display advances only once the current goal is claimed; a completed but
                // unclaimed goal stays shown so it can be claimed.
                if (achievement.ServiceId == mActiveAchievementViewModel.Value.ServiceId
                    && achievement.IsClaimed)
                {
                    // Update ActiveMainGoal Model and select next one
                    mActiveAchievementViewModel.Value.Update(achievement);
                    SelectFirstIncompleteMainGoal();
                    return;
                }
            }

            UpdateReferencedAchievements(achievement);
        }

        void UpdateReferencedAchievements(IAchievement achievement)
        {
            // Every referenced view model with a matching ServiceId gets the new state, and then
            // the ratio is recomputed.
            mActiveReferencedAchievementViewModels.Where(a => a.ServiceId == achievement.ServiceId).Apply(b => b.Update(achievement));
            UpdateProgress();
        }

        void SelectFirstIncompleteMainGoal()
        {
            // Clear current main goal first
            mActiveAchievementViewModel.Value = null;
          
            //  Find first MainGoalAchievement that's not complete
            foreach (var id in mStaticData.StaticMetagameplayData.MainGoalAchievements.MainGoalAchievements)
            {
                // Ids that have no meta achievement in the service are skipped, and the next id is
                // tried.
                var achievement = mAchievementServiceAdapter.GetMetaAchievements().FirstOrDefaultAotCompatible(a => a.ServiceId == id);
                // A goal is skipped only if it is both complete and claimed, so a completed but
                // unclaimed goal is chosen and can be claimed.
                if (achievement != null && (!achievement.IsComplete || !achievement.IsClaimed))
                {
                    mActiveAchievementViewModel.Value = AchievementViewModel.CreateAchievementViewModel(mStaticData.StaticMetagameplayData.Achievements,
                                                                                                        mStaticData.PresentationData, 
                                                                                                        achievement, 
                                                                                                        () => {},
                                                                                                        true);
                    
                    // A missing view model for the chosen goal is treated as a hard error rather
                    // than skipped.
                    if (mActiveAchievementViewModel.Value == null)
                        throw new InvalidOperationException(string.Format("Was unable to create AchievementViewModel for Achievement={0}", achievement.ServiceId));
                    
                    SelectReferencedAchievements();
                    UpdateProgress();
                    
                    break;
                }
            }

            // Stays false when every configured goal is missing or already complete and claimed;
            // the active value was reset to null above.
            mHasActiveMainGoalObservable.Value = mActiveAchievementViewModel.Value != null;
            
            UpdateProgress();
        }

        void SelectReferencedAchievements()
        {
            // Clear previously referenced Achievements first
            mActiveReferencedAchievementViewModels.Clear();
            
            if (mActiveAchievementViewModel.Value == null)
                return;
            
            // Select all referenced Achievements
            foreach (var referencedAchievementServiceId in mActiveAchievementViewModel.Value.ReferencedAchievements)
            {
                // SingleOrDefault throws if the service holds more than one achievement with this
                // id.
                var simpleAchievement = mAchievementServiceAdapter.GetSimpleAchievements().SingleOrDefault(a => a.ServiceId == referencedAchievementServiceId);
                var metaAchievement = mAchievementServiceAdapter.GetMetaAchievements().SingleOrDefault(a => a.ServiceId == referencedAchievementServiceId);

                // A simple achievement is used when one exists; a meta achievement is only the
                // fallback.
                if (simpleAchievement == null)
                {
                    if (metaAchievement == null)
                    {
                        Logger.Warning("SelectReferencedAchievements(): Referenced Achievement with AchievementServiceID={0} is not known to AchievementService!", referencedAchievementServiceId);
                        continue;
                    }
                    else
                    {
                        // Referenced achievement is part of the MainGoals
                        // This might be outdated, but for now we simply don't show the referenced Achievement.
                        if (mStaticData.StaticMetagameplayData.MainGoalAchievements.MainGoalAchievements.Any(a => a == metaAchievement.ServiceId))
                        {
                            continue;
                        }
                        simpleAchievement = metaAchievement;
                    }
                }


                var achievementViewModel = AchievementViewModel.CreateAchievementViewModel(mStaticData.StaticMetagameplayData.Achievements, mStaticData.PresentationData, simpleAchievement, () => {}, true);
                
                if (achievementViewModel == null)
                {
                    Logger.Warning("SelectReferencedAchievements(): An Error occured while creating AchievmentViewModel for Achievement with AchievementServiceID={0}", simpleAchievement.ServiceId);
                    continue;
                }

                // The view model is filled with the current state right away, so completion counts
                // are correct before any event arrives.
                achievementViewModel.Update(simpleAchievement);
                mActiveReferencedAchievementViewModels.Add(achievementViewModel);
            }
        }

        #endregion

        #region Bindings

        public IObservableValue<IAchievementViewModel> ActiveAchievementViewModelObservable
        {
            get { return mActiveAchievementViewModel; }
        }

        public IObservableCollection<IAchievementViewModel> ActiveReferencedAchievementViewModels
        {
            get { return mActiveReferencedAchievementViewModels; }
        }

        public IObservableValue<float> Progress
        {
            get
            {
                return mProgressObservable;
            }
        }

        public IObservableValue<string> ProgressString
        {
            get
            {
                return mProgressStringObservable;
            }
        }

        public IObservableValue<bool> IsClaiming
        {
            get { return mIsClaiming; }
        }

        public IObservableValue<bool> IsNextMainGoalAvailable
        {
            get { return mIsNextMainGoalAvailable; }
        }

        #endregion
        
        public int MainGoalsLeft()
        {
            // Counts configured goals the service knows as meta achievements and that are not
            // claimed; for example, ids A, B, C with A claimed and C unknown give 1.
            return mStaticData.StaticMetagameplayData.MainGoalAchievements.MainGoalAchievements.Count(mainGoalAchievementID => mAchievementServiceAdapter.HasMetaAchievementWithServiceId(mainGoalAchievementID) && !mAchievementServiceAdapter.HasClaimedMetaAchievementWithServiceId(mainGoalAchievementID));
        }

        

        public void ClaimActiveAchievement()
        {
            var activeAchievementViewModel = mActiveAchievementViewModel.Value;
            if (activeAchievementViewModel == null)
                return;

            var achievement = mAchievementServiceAdapter.GetAchievement(activeAchievementViewModel.ServiceId);
            // Only a goal that is complete and not yet claimed can be claimed; the state is read
            // again from the adapter, not from the view model.
            if (achievement != null &&
                achievement.IsComplete && !achievement.IsClaimed)
            {
                mIsClaiming.Value = true;

                mClientAchievementClaimHandler
                    .ClaimAchievement(achievement)
                    .Then((p) => mIsClaiming.Value = false)
                    .OnError(p => mIsClaiming.Value = false);
            }
        }

    

        public void Dispose()
        {
            // Removes the handlers added in the constructor, so events no longer reach this
            // instance.
            mAchievementServiceAdapter.OnAchievementCompleted -= OnAchievementCompleted;
            mAchievementServiceAdapter.OnAchievementUpdated -= OnAchievementUpdated;
        }
    }
}
