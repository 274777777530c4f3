/*
 * Represents one achievement for the UI by combining live progress from the service with static
 * achievement data and presentation data. Instances come only from the static factory. It filters
 * out unknown or hidden achievements, signals success through a callback, and seeds the view model
 * through Update. Later service updates call Update again to refresh the observables and progress
 * values.
 */
namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Progression
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AOT;
    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
    using RENSAREN.Core.Compability.Logging;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
    using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
    using Math = System.Math;

    public class AchievementViewModel : IAchievementViewModel
    {
        #region Private Serialized Fields

        private readonly IObservableVariable<bool> mIsClaimed;
        private readonly IObservableVariable<bool> mIsSeen;

        private readonly IObservableVariable<bool> mIsComplete;

        #endregion

        #region Public Properties

        public long ServiceId { get; set; }

        /// <summary>
        /// Returns null in three cases: a null achievement (logged as an error), no static data
        /// with a matching ServiceId, or hidden presentation data while ignoreHiddenFlag is false.
        /// </summary>
        public static AchievementViewModel CreateAchievementViewModel(AchievementContainer achievementContainer, IPresentationData presentationData, IAchievement achievement, Action onSuccessAction, bool ignoreHiddenFlag)
        {
            if (achievement == null)
            {
                Logger.Error("Achievement not found");
                return null;
            }

            AchievementData achievementData = achievementContainer.FirstOrDefaultAotCompatible(a => a.ServiceId == achievement.ServiceId);

            if (achievementData == null)
            {
                return null;
            }

            // Presentation data is keyed by the static data's Id narrowed to int, not by
            // ServiceId.
            AchievementPresentationData achievementPresentationData = presentationData.Achievements((int)achievementData.Id);

            if (achievementPresentationData.IsHidden && !ignoreHiddenFlag)
            {
                return null;
            }

            // Called only after all the filters pass, so callers can count exactly the view models
            // that get created.
            onSuccessAction();

            //check if cash reward
            long softCurrencyReward = achievementData.Reward != null && achievementData.Reward.SoftCurrencyRewardData != null ? achievementData.Reward.SoftCurrencyRewardData.SoftCurrencyValue : 0;

            // The soft-currency reward is 0 when the reward or its soft-currency data is missing,
            // and it is narrowed from long to int here.
            AchievementViewModel achievementViewModel = new AchievementViewModel(achievement.ServiceId, achievementPresentationData, achievementData, (int)softCurrencyReward);
            // Seeds progress, flags and referenced achievements. Until this runs,
            // ReferencedAchievements is null.
            achievementViewModel.Update(achievement);

            return achievementViewModel;
        }

        /// <summary>
        /// Private, so every instance goes through the factory's filters and initial Update.
        /// </summary>
        private AchievementViewModel(long serviceId, AchievementPresentationData presentationData, AchievementData achievementData, int cashReward)
        {
            ServiceId = serviceId;
            PresentationData = presentationData;
            AchievementData = achievementData;

            mIsComplete = new ObservableBool();
            mIsClaimed = new ObservableBool();
            mIsSeen = new ObservableBool();
            ProgressString = new ObservableString();
            CashReward = new ObservableInt(cashReward);
        }

        #endregion

        public IObservableVariable<int> CashReward { get; private set; }

        public IObservableVariable<string> ProgressString { get; private set; }

        public IObservableValue<bool> IsComplete
        {
            get { return mIsComplete; }
        }

        public IObservableValue<bool> IsClaimed
        {
            get { return mIsClaimed; }
        }

        public IObservableValue<bool> IsSeen
        {
            get { return mIsSeen; }
        }

        public bool IsMetaAchievement
        {
            get { return ReferencedAchievements.Any(); }
        }

        public AchievementPresentationData PresentationData { get; private set; }

        public AchievementData AchievementData { get; private set; }

        public IEnumerable<long> ReferencedAchievements { get; private set; }

        public int Value { get; private set; }

        public int Maximum { get; private set; }

        /// <summary>
        /// The cast to float comes before the division, so 3 of 4 gives 0.75 instead of integer 0.
        /// </summary>
        public float Progress
        {
            get
            {
                return (float)Value / Maximum;
            }
        }

        /// <summary>
        /// Refreshes all live state from a service snapshot. Value and Maximum take the raw values,
        /// and only the display string is clamped.
        /// </summary>
        public void Update(IAchievement achievement)
        {
            // Shown only for multi-step achievements, with the current value clamped to
            // 0..MaxValue. For example, 7 of 5 reads "5/5", -1 of 5 reads "0/5", and MaxValue 1
            // gives an empty string.
            ProgressString.Value = achievement.MaxValue > 1
                ? string.Format("{0}/{1}", Math.Max(Math.Min(achievement.CurrentValue, achievement.MaxValue), 0), achievement.MaxValue)
                : string.Empty;

            Value = (int)achievement.CurrentValue;
            Maximum = (int)achievement.MaxValue;

            mIsComplete.Value = achievement.IsComplete;
            // Copies the referenced ids into a new list, so IsMetaAchievement reflects this update
            // and is unaffected by later changes to the source sequence.
            ReferencedAchievements = new List<long>(achievement.ReferencedAchievements);

            mIsClaimed.Value = achievement.IsClaimed;
            mIsSeen.Value = achievement.IsSeen;
        }
    }
}
