/*
 * Keeps the account's metagameplay state in observable wrappers so that UI bindings see every
 * change: name, level, experience, season, league points, soft currency, Elo scores, tutorial save
 * point, rate-dialogue achievements, mission bonus points and daily quests. The constructor copies
 * one snapshot of IAccountMetagameplayData. After that, only this class's Add, Update, Set, Deduct
 * and Mark methods change the state. Each value is exposed twice: explicit view-model interface
 * properties return the observables themselves, and the public controller getters return the
 * current plain values. The tutorial save point is held as both a long field and an int
 * observable, which are always set together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.AccountSystem.Client;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Metagameplay.Account
{
    public class ObservableAccountMetaDataController : IAccountMetaDataController, ITutorialProgressController, IAccountMetaDataViewModel
    {
        #region Member Variables

        private readonly IObservableVariable<int> mSeasonId;
        private readonly IObservableVariable<int> mLeaguePoints;
        private readonly IObservableVariable<int> mSoftCurrency;
        private readonly IObservableVariable<int> mEloPoints;
        private readonly IObservableVariable<int> mAiEloPoints;
        private readonly IObservableVariable<int> mSeasonWins;
        private readonly IObservableVariable<int> mExperience;
        private readonly IObservableVariable<int> mExperienceRequired;
        private readonly IObservableVariable<int> mLevel;

        private readonly IObservableVariable<int> mLastTutorialSavePoint;        
        private readonly IObservableVariable<long> mLastRotationSwitch;
        private readonly IObservableCollection<int> mTriggeredRateDialogueAchievements;
        private readonly IObservableCollection<int> mSeenRateDialogueAchievements;
        private readonly IObservableVariable<bool> mHasAlreadyRatedTheGame;
        private readonly IObservableVariable<int> mMissionBonusPoints;
        private readonly IObservableCollection<AccountDailyQuestSlotData> mActiveDailyQuests;
        private readonly IObservableVariable<string> mAccountName;
        private readonly ISoftCurrencyBalanceViewModel mSoftCurrencyBalance;

        /// <summary>
        /// Read and written only through the LastAppKeyName property; no other member of this class
        /// reads or changes it.
        /// </summary>
        private bool clientAppKeyHasChanged;
        

        /// <summary>
        /// These explicit implementations hand the view model interface the observable objects, so
        /// bindings can subscribe to them; the same-named public members further down return only a
        /// snapshot of the current value.
        /// </summary>
        IObservableValue<string> IAccountMetaDataViewModel.AccountName { get { return mAccountName; } }
        IObservableValue<int> IAccountMetaDataViewModel.Level { get { return mLevel; } }
        IObservableValue<int> IAccountMetaDataViewModel.Experience { get { return mExperience; } }
        IObservableValue<int> IAccountMetaDataViewModel.ExperienceRequired { get { return mExperienceRequired; } }
        IObservableValue<int> IAccountMetaDataViewModel.SeasonId { get { return mSeasonId; } }
        IObservableValue<int> IAccountMetaDataViewModel.LeaguePoints { get { return mLeaguePoints; } }
        IObservableValue<int> IAccountMetaDataViewModel.SoftCurrency { get { return mSoftCurrency; } }
        IObservableValue<int> IAccountMetaDataViewModel.EloPoints { get { return mEloPoints; } }
        IObservableValue<int> IAccountMetaDataViewModel.AiEloPoints { get { return mAiEloPoints; } }
        IObservableValue<int> IAccountMetaDataViewModel.SeasonWins { get { return mSeasonWins; } }
        IObservableValue<int> IAccountMetaDataViewModel.LastTutorialSavePoint { get { return mLastTutorialSavePoint; } }

        /// <summary>
        /// This public property returns the observable, while the explicit
        /// IAccountMetaDataController member further down returns its int value.
        /// </summary>
        public IObservableValue<int> MissionBonusPoints { get { return mMissionBonusPoints; } }

        public bool LastAppKeyName
        {
            get { return clientAppKeyHasChanged; }
            set { clientAppKeyHasChanged = value; }
        }

        /// <summary>
        /// The app key name of the client; the account data does not carry it, so it stays null
        /// until whoever knows it sets it.
        /// </summary>
        public string ClientAppKeyName { get; set; }
        /// <summary>
        /// The view model gets the live observable collections; the public
        /// TriggeredRateDialogueAchievements and SeenRateDialogueAchievements only allow
        /// enumeration.
        /// </summary>
        IObservableCollection<AccountDailyQuestSlotData> IAccountMetaDataViewModel.ActiveDailyQuests { get { return mActiveDailyQuests; } }
        IObservableCollection<int> IAccountMetaDataViewModel.TriggeredRateDialogueAchievements { get { return mTriggeredRateDialogueAchievements; } }

        /// <summary>
        /// Callers outside this class cannot add to this collection;
        /// MarkTriggeredRateDialogueAchievementsAsSeen is the only way it grows.
        /// </summary>
        public IEnumerable<int> SeenRateDialogueAchievements { get { return mSeenRateDialogueAchievements; } }
        public bool HasAlreadyRatedTheGame { get { return mHasAlreadyRatedTheGame.Value; } }

        #endregion

        /// <summary>
        /// True once the account name is non-null and non-empty. A snapshot with an empty name
        /// stays uninitialized until UpdateAccountName sets one.
        /// </summary>
        public bool AccountInitialized
        {
            get { return !string.IsNullOrEmpty(AccountName); }
        }

        /// <summary>
        /// This long copy of the tutorial save point sits beside the int observable
        /// mLastTutorialSavePoint. The constructor and UpdateCurrentTutorialSavePoint set both.
        /// </summary>
        private long lastTutorialSavePoint;
        public long LastTutorialSavePoint
        {
            get { return lastTutorialSavePoint;}
            private set { lastTutorialSavePoint = value; }
        }
        public long LastRotationSwitch { get { return mLastRotationSwitch.Value; } }

        public IEnumerable<int> TriggeredRateDialogueAchievements { get { return mTriggeredRateDialogueAchievements; } }
                
        public int Level { get { return mLevel.Value; } }
        public int Experience { get { return mExperience.Value; } }
        public int ExperienceRequired { get { return mExperienceRequired.Value; } }
        /// <summary>
        /// The season id is stored as an int observable and cast to ulong on each read; the
        /// constructor and SetSeason cast the other way.
        /// </summary>
        public ulong SeasonId { get { return (ulong)mSeasonId.Value; } }
        /// <summary>
        /// Soft currency is held as int and only widened to long here.
        /// </summary>
        public long SoftCurrency { get { return mSoftCurrency.Value; } }
        public int EloScore { get { return mEloPoints.Value; } }
        public string AccountName { get { return mAccountName.Value; } }

        int IAccountMetaDataController.MissionBonusPoints { get { return mMissionBonusPoints.Value; } }
        public ISoftCurrencyBalanceViewModel SoftCurrencyBalance { get { return mSoftCurrencyBalance; } }

        #region Member Functions

        /// <summary>
        /// Each value is copied from data once, so later changes to data do not show here. The
        /// rate-dialogue lists are copied through ToList, while the daily quests are passed on as
        /// given. A null data or SeasonAccountData throws NullReferenceException.
        /// </summary>
        public ObservableAccountMetaDataController(IAccountMetagameplayData data)
        {
            LastTutorialSavePoint = data.LastTutorialSavePoint;

            mAccountName = new ObservableString(data.AccountName);
            mLevel = new ObservableInt(data.Level);
            mExperience = new ObservableInt(data.Experience);
            mExperienceRequired = new ObservableInt(data.ExperienceRequired);
            mSeasonId = new ObservableInt((int)data.SeasonAccountData.SeasonId);
            mLeaguePoints = new ObservableInt(data.SeasonAccountData.LeaguePoints);

            mSoftCurrency = new ObservableInt((int)data.SoftCurrency);

            mEloPoints = new ObservableInt(data.EloScore);
            mAiEloPoints = new ObservableInt(data.AiEloScore);
            mSeasonWins = new ObservableInt(data.SeasonAccountData.Wins);
            mLastTutorialSavePoint = new ObservableInt((int)data.LastTutorialSavePoint);
            
            mLastRotationSwitch = new ObservableLong(data.LastRotationSwitch);
            mTriggeredRateDialogueAchievements = new ObservableCollection<int>(data.TriggeredRateDialogueAchievements.ToList());
            mSeenRateDialogueAchievements = new ObservableCollection<int>(data.SeenRateDialogueAchievements.ToList());
            mHasAlreadyRatedTheGame = new ObservableBool(data.HasAlreadyRatedTheGame);

            mMissionBonusPoints = new ObservableInt(data.MissionBonusPoints);
            mActiveDailyQuests = new ObservableCollection<AccountDailyQuestSlotData>(data.ActiveDailyQuests);

            // Receives this controller itself, so it is created after every other field has been
            // assigned.
            mSoftCurrencyBalance = new SoftCurrencyBalanceViewModel(this);
        }

        public void SetSeason(ulong id)
        {
            // The cast to int matches how the constructor stores the season id.
            mSeasonId.Value = (int)id;
        }


        public void UpdateChargGenerationPeriodStart(long ticks)
        {
        }

        /// <summary>
        /// Throws ArgumentException and leaves the balance unchanged when the price exceeds it. An
        /// equal price is allowed: a balance of 100 with a price of 100 ends at 0, and a price of
        /// 101 throws.
        /// </summary>
        public void DeductSoftCurrency(long currencyAmount)
        {
            if (mSoftCurrency.Value < currencyAmount)
                throw new ArgumentException(string.Format("Not enough soft currency : Price {0}, SC : {1}", currencyAmount, mSoftCurrency.Value));

            mSoftCurrency.Value -= (int)currencyAmount;
        }

        /// <summary>
        /// Returns a promise that is already resolved with Nothing and changes no value held by
        /// this class.
        /// </summary>
        public IPromise<Nothing> DeductHardCurrency(long amount, string reason)
        {
            return new Promise<Nothing>().Set(new Nothing());
        }

        /// <summary>
        /// When ExperienceRequired is 0 or negative, experience is reset to 0 instead of being
        /// added. With required 0 and experience 50, adding 20 gives 0; with required 100 it gives
        /// 70.
        /// </summary>
        public void AddExperience(int experience) 
        {
            if (mExperienceRequired.Value <= 0) mExperience.Value = 0;
            else mExperience.Value += experience;
        }
        /// <summary>
        /// These Add methods apply signed deltas with no clamping, so a negative argument lowers
        /// the value.
        /// </summary>
        public void AddLeaguePoints(int leaguePoints) { mLeaguePoints.Value += leaguePoints; }
        public void AddEloPoints(int eloPoints) { mEloPoints.Value += eloPoints; }
        public void AddAiEloPoints(int aiEloPoints) { mAiEloPoints.Value += aiEloPoints; }
        public void AddSeasonWins(int matchesWon) { mSeasonWins.Value += matchesWon; }

        public void AddSoftCurrency(long softCurrencyValue)
        {
            mSoftCurrency.Value += (int) softCurrencyValue;
        }

        /// <summary>
        /// The Update methods overwrite the value outright, and each change notifies the
        /// observable's subscribers.
        /// </summary>
        public void UpdateAccountName(string name) { mAccountName.Value = name; }
        public void UpdateLevel(int level) { mLevel.Value = level; }
        public void UpdateLeaguePoints(int leaguePoints) { mLeaguePoints.Value = leaguePoints; }
        /// <summary>
        /// Uses the same zero rule as AddExperience, and it checks the current ExperienceRequired.
        /// Call UpdateExperienceRequired first when both change, or the old requirement decides
        /// whether experience becomes 0.
        /// </summary>
        public void UpdateExperience(int experience) { mExperience.Value = mExperienceRequired.Value <= 0 ? 0 : experience; }
        public void UpdateExperienceRequired(int experienceRequired) { mExperienceRequired.Value = experienceRequired; }
        public void UpdateLastRotationSwitch(long ticks) { mLastRotationSwitch.Value = ticks; }

        /// <summary>
        /// The Contains check keeps the list free of duplicates, so marking the same id twice adds
        /// it once.
        /// </summary>
        public void MarkRateDialogueAchievementAsTriggered(int id)
        {
            if (!mTriggeredRateDialogueAchievements.Contains(id))
                mTriggeredRateDialogueAchievements.Add(id);
        }
        
        public void MarkAsAlreadyRatedTheGame()
        {
            mHasAlreadyRatedTheGame.Value = true;
        }

        /// <summary>
        /// Copies every triggered id into the seen collection and skips those already there; the
        /// triggered collection is left as it was. A second call with no new triggers adds nothing.
        /// </summary>
        public void MarkTriggeredRateDialogueAchievementsAsSeen()
        {
            Dalvevio.Core.Compatibility.Functional.Enumerable.Apply(mTriggeredRateDialogueAchievements, t =>
            {
                if (!mSeenRateDialogueAchievements.Contains(t))
                    mSeenRateDialogueAchievements.Add(t);
            });
        }
        #region Mission

        /// <summary>
        /// AddMissionBonusPoints adds a delta, while SetMissionBonusPoints replaces the total.
        /// </summary>
        public void AddMissionBonusPoints(int missionBonusPoints) { mMissionBonusPoints.Value += missionBonusPoints; }
        public void SetMissionBonusPoints(int missionBonusPoints) { mMissionBonusPoints.Value = missionBonusPoints; }
        #endregion

        /// <summary>
        /// Sets the long copy first and then the int observable, so the controller and view-model
        /// views agree once the method returns.
        /// </summary>
        public void UpdateCurrentTutorialSavePoint(long savePoint)
        {
            LastTutorialSavePoint = savePoint;
            mLastTutorialSavePoint.Value = (int) savePoint;
        }


        #endregion
    }
}
