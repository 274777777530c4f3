/*
 * A view model for the end-of-match reward screen. It takes pending rewards from the delayed
 * reward repository and applies them one kind at a time through the reward visitor, and it exposes
 * observable experience, soft currency, league points and rank. Experience is shown from a local
 * copy, so adding to it changes only what is displayed. League points are read before and after
 * they are applied, and the two values are turned into a LeagueReward. For one tier, the rank is
 * then fetched asynchronously from a score service that is bound in the constructor to the season
 * current at that time. The mission bonus reward view model is built once and then cached.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay.Progression;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Time;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Rewards;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class RewardScreenStateViewModel : IRewardScreenStateViewModel
    {
        private readonly IDelayedRewardRepository mDelayedRewardRepository;
        private readonly IAccountMetaDataRewardVisitor mMissionEndScreenRewardVisitor;

        private readonly IAccountMetaDataViewModel mAccountMetaDataViewModel;

        /// <summary>
        /// Display-only experience. It starts at the account's experience at construction and
        /// changes only through ApplyTemporaryExperienceReward, so it does not follow later changes
        /// to the account value.
        /// </summary>
        private readonly IObservableVariable<int> mTemporaryExperience;
        private readonly IBadgeRewardProvider mBadgeRewardProvider;

        private readonly ulong mLocalPlayerId;

        private readonly LeagueTiers mLeagueTiers;

        /// <summary>
        /// Stays 0 until SetRank runs, which happens only after ApplyLeaguePointsReward lands in
        /// tier 262150 and the score request succeeds.
        /// </summary>
        private readonly IObservableVariable<int> mLeagueRank = new ObservableInt();
        private readonly ILeagueTierCalculator mLeagueTierCalculator;
        private readonly IMissionBonusController mMissionBonusController;
        private readonly IClientPlayerInfoCollection mPlayerInfos;
        private readonly IPlayerLevelDataLookup mPlayerLevelDataLookup;
        private readonly IAchievementFactory mAchievementFactory;

        /// <summary>
        /// Null until ApplyLeaguePointsReward has run.
        /// </summary>
        private LeagueReward leagueRewardData;
        /// <summary>
        /// Filled on first use by CreateMissionBonusRewards and never replaced afterwards.
        /// </summary>
        private IMissionBonusRewardViewModel mAvailableMissionBonusPointsRewards;
        private readonly IClientMasterImageViewModel mClientMasterImageViewModel;

        private MatchOutcomeType matchOutcomeType;
        private string playerOutcomeTexturePath;
        private readonly ISeasonScoreService mScoreService;

        public RewardScreenStateViewModel(
            IAccountMetaDataViewModel accountMetaDataViewModel,
            IClientMasterImageViewModel clientMasterImageViewModel,
            IDelayedRewardRepository delayedRewardRepository,
            MatchOutcomeType matchOutcomeType,
            IAccountMetaDataRewardVisitor missionEndScreenRewardVisitor,
            IBadgeRewardProvider badgeRewardProvider,
            ulong localPlayerId,
            League league,
            ILeagueTierCalculator leagueTierCalculator,
            IMissionBonusController missionBonusController,
            IClientPlayerInfoCollection playerInfos,
            IPlayerLevelDataLookup playerLevelDataLookup,
            IAchievementFactory achievementFactory,
            IServiceFactory serviceFactory,
            ILeagueSeasonCalculator leagueSeasonCalculator)
        {
            mClientMasterImageViewModel = clientMasterImageViewModel;
            MatchOutcomeType = matchOutcomeType;
            mLocalPlayerId = localPlayerId;
            mLeagueTiers = league.Tiers;
            mBadgeRewardProvider = badgeRewardProvider;

            mAccountMetaDataViewModel = accountMetaDataViewModel;
            mDelayedRewardRepository = delayedRewardRepository;
            mMissionEndScreenRewardVisitor = missionEndScreenRewardVisitor;
            // Uses the parameter directly, and throws for any outcome outside the four that are
            // handled, so construction fails for such values.
            PlayerOutcomeTexturePath = GetPlayerOutcomeTexturePath(matchOutcomeType);

            mTemporaryExperience = new ObservableInt(accountMetaDataViewModel.Experience.Value);

            mLeagueTierCalculator = leagueTierCalculator;
            mMissionBonusController = missionBonusController;
            mPlayerInfos = playerInfos;
            mPlayerLevelDataLookup = playerLevelDataLookup;
            mAchievementFactory = achievementFactory;

            // The season is resolved once, from the time at construction, and the score service
            // stays tied to it for this instance's lifetime.
            var season = leagueSeasonCalculator.CurrentSeason(league, ATimeProvider.Current);

            mScoreService = serviceFactory.CreateScoreServiceForSeason(season, mLeagueTiers);
        }

        private bool IsInHighestTier(int leaguePoints)
        {
            // Compares against the value that MaxAotCompatible yields over every tier's
            // LowerLeaguePointsBound.
            return leaguePoints >= mLeagueTiers.MaxAotCompatible((LeagueTier t) => t.LowerLeaguePointsBound);
        }

        public string FormatLeaguePointsForText(int leaguePoints)
        {
            // In the top tier this shows the points above that bound, with no upper limit;
            // otherwise it shows points mod 100. If the bound is 1000, 1250 shows "250", while 950
            // shows "50". Negative points keep their sign under C# %, so -30 shows "-30". The
            // invariant culture keeps the digits independent of locale.
            return (IsInHighestTier(leaguePoints)
                ? leaguePoints - mLeagueTiers.MaxAotCompatible((LeagueTier t) => t.LowerLeaguePointsBound)
                : leaguePoints%100).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }


        public void ClaimMissionBonusReward()
        {
            // The cached view model is created before the controller is told to claim. This means
            // the reward queued here is the one the controller reported before the claim.
            CreateMissionBonusRewards();
            mDelayedRewardRepository.DelayedRewards.Add(mAvailableMissionBonusPointsRewards.SoftCurrencyReward);

            mMissionBonusController.ClaimMissionBonusReward();
        }

        public IMissionBonusRewardViewModel AvailableMissionBonusRewards
        {
            get
            {
                CreateMissionBonusRewards();

                return mAvailableMissionBonusPointsRewards;
            }
        }


        private void CreateMissionBonusRewards()
        {
            if (mAvailableMissionBonusPointsRewards != null)
            {
                return;
            }
            // Reads the controller's reward only once. MissionBonusSoftCurrrencyReward, by
            // contrast, reads it live on every access.
            mAvailableMissionBonusPointsRewards = CreateBonusRewardViewModel(mMissionBonusController.SoftCurrencyReward);
        }

        private IMissionBonusRewardViewModel CreateBonusRewardViewModel(ISoftCurrencyReward softCurrencyReward)
        {
            return new MissionBonusRewardViewModel(softCurrencyReward);
        }

        public IObservableValue<int> ExperienceRequired
        {
            get { return mAccountMetaDataViewModel.ExperienceRequired; }
        }

        public IAccountMetaDataViewModel AccounMetaDataViewModel
        {
            get { return mAccountMetaDataViewModel; }
        }

        public LeagueReward LeagueTierRewardData
        {
            get { return leagueRewardData; }
            private set { leagueRewardData = value; }
        }

        public bool HasLeaguePointsReward()
        {
            // True while at least one league points reward is in the repository, whatever its
            // value.
            return mDelayedRewardRepository.DelayedRewards.Get<ILeaguePointsReward>().Any();
        }

        private string GetPlayerOutcomeTexturePath(MatchOutcomeType matchOutcomeType)
        {
            switch (matchOutcomeType)
            {
                case MatchOutcomeType.Win:
                    return "GUI/Textures/General/victory_01";

                case MatchOutcomeType.Loss:
                    return "GUI/Textures/General/defeat_01";

                case MatchOutcomeType.DropoutEnemy:
                    return "GUI/Textures/General/victory_dropout_01";

                case MatchOutcomeType.DropoutYou:
                    return "GUI/Textures/General/defeat_dropout_01";
            }
            // Reached for any MatchOutcomeType value not listed above.
            throw new ArgumentOutOfRangeException("matchOutcomeType");
        }

        public bool CanClaimMissionBonusReward()
        {
            // Logs the current points and the threshold on every call.
            Logger.Info("RewardScreenStateViewModel.CanClaimMissionBonusReward(): {0} / {1}",
                mAccountMetaDataViewModel.MissionBonusPoints.Value,
                mMissionBonusController.AmountOfPointsNeeded);
            // With a threshold of 5, 4 points gives false and 5 gives true.
            return mAccountMetaDataViewModel.MissionBonusPoints.Value >= mMissionBonusController.AmountOfPointsNeeded;
        }

        public bool CanClaimAfterMissionBonusPointApply()
        {
            // Also true when the player is exactly one point short and a pending mission bonus
            // point reward worth more than 0 exists. With a threshold of 5, 4 current points and a
            // pending reward, this is true before the reward is applied. Only the reward's
            // presence is checked here; its size is not added.
            return CanClaimMissionBonusReward() ||
                   (HasMissionBonusPointReward() &&
                    (mAccountMetaDataViewModel.MissionBonusPoints.Value >= mMissionBonusController.AmountOfPointsNeeded - 1));
        }

        public void ApplyMissionBonusPointReward()
        {
            mDelayedRewardRepository.DelayedRewards.ApplyAndDelete<IMissionBonusPointsReward>(mMissionEndScreenRewardVisitor);
        }

        public long MissionBonusSoftCurrrencyReward
        {
            get { return mMissionBonusController.SoftCurrencyReward.SoftCurrencyRewardValue; }
        }

        public bool ReceivesExperienceReward()
        {
            // SingleOrDefault throws if more than one experience reward is pending. A reward of 0
            // points counts as no reward.
            IExperienceReward reward = mDelayedRewardRepository.DelayedRewards.Get<IExperienceReward>().SingleOrDefault();
            return reward != null && reward.ExperiencePointsReward > 0;
        }

        public bool HasMissionBonusPointReward()
        {
            // Same pattern as ReceivesExperienceReward: more than one pending reward throws, and 0
            // points counts as none.
            IMissionBonusPointsReward reward = mDelayedRewardRepository.DelayedRewards.Get<IMissionBonusPointsReward>().SingleOrDefault();
            return reward != null && reward.MissionBonusPoints > 0;
        }

        public int AmountOfMissionBonusPointsNeededForReward
        {
            get { return mMissionBonusController.AmountOfPointsNeeded; }
        }

        public string PlayerAvatar
        {
            get { return mClientMasterImageViewModel.MasterImagePath.Value; }
        }

        public IPlayerLevelDataLookup PlayerLevelDataLookup
        {
            get { return mPlayerLevelDataLookup; }
        }

        public MatchOutcomeType MatchOutcomeType
        {
            get { return matchOutcomeType; }
            private set { matchOutcomeType = value; }
        }

        public string PlayerOutcomeTexturePath
        {
            get { return playerOutcomeTexturePath; }
            private set { playerOutcomeTexturePath = value; }
        }

        public void ApplyTemporaryExperienceReward()
        {
            // Only the display copy grows. The reward is not removed here, so calling this twice
            // adds it twice.
            var reward = mDelayedRewardRepository.DelayedRewards.Get<IExperienceReward>().SingleOrDefault();
            if (reward != null)
            {
                mTemporaryExperience.Value += reward.ExperiencePointsReward;
            }
        }

        public void ApplySoftCurrencyReward(string groupIdentifier)
        {
            // Forwards groupIdentifier to ApplyAndDelete together with the visitor.
            mDelayedRewardRepository.DelayedRewards.ApplyAndDelete<ISoftCurrencyReward>(mMissionEndScreenRewardVisitor, groupIdentifier);
        }

        public void ApplyLeaguePointsReward()
        {
            // The delta comes from the account view model's LeaguePoints as observed before and
            // after the visitor applies the reward. For example, 1180 before and 1210 after gives
            // LeaguePointsDelta 30.
            int previousLeaguePoints = mAccountMetaDataViewModel.LeaguePoints.Value;
            mDelayedRewardRepository.DelayedRewards.ApplyAndDelete<ILeaguePointsReward>(mMissionEndScreenRewardVisitor);
            int modifiedLeaguePoints = mAccountMetaDataViewModel.LeaguePoints.Value;

            LeagueTierRewardData = CalculateLeagueReward(modifiedLeaguePoints, previousLeaguePoints);

            if (LeagueTierRewardData.CurrentLeagueTier.Id == 262150ul)
            {
                // Looks up the local player's account hash by id. A failed request is only logged,
                // and LeagueRank keeps its previous value.
                mScoreService.CurrentScore(mPlayerInfos[mLocalPlayerId].AccountHash)
                    .Then(SetRank)
                    .OnError(p => Logger.Error("{0}", p.Error));
            }
        }

        private void SetRank(IPromise<ScoreAndTier> result)
        {
            // Runs as the success continuation and copies Score.Rank into the observable rank.
            mLeagueRank.Value = result.Value.Score.Rank;
        }

        private LeagueReward CalculateLeagueReward(int modifiedLeaguePoints, int previousLeaguePoints)
        {
            // Each point total is mapped to a tier id by the calculator. First below throws
            // InvalidOperationException if an id is not among mLeagueTiers.
            var oldTierId = mLeagueTierCalculator.GetTierIdForLeaguePoints(previousLeaguePoints);
            var newTierId = mLeagueTierCalculator.GetTierIdForLeaguePoints(modifiedLeaguePoints);

            var reward = new LeagueReward
                             {
                                 CurrentLeaguePoints = modifiedLeaguePoints,
                                 PreviousLeagueTier = mLeagueTiers.First(t => t.Id == oldTierId),
                                 CurrentLeagueTier = mLeagueTiers.First(t => t.Id == newTierId),
                                 LeaguePointsDelta = modifiedLeaguePoints - previousLeaguePoints
                             };
            return reward;
        }

        public IObservableValue<int> Experience
        {
            // Returns the temporary copy, not the account's own experience.
            get { return mTemporaryExperience; }
        }

        public IObservableValue<int> SoftCurrency
        {
            get { return mAccountMetaDataViewModel.SoftCurrency; }
        }

        public IObservableValue<int> LeaguePoints
        {
            get { return mAccountMetaDataViewModel.LeaguePoints; }
        }

        public IObservableValue<int> LeagueRank
        {
            get { return mLeagueRank; }
        }

        public MatchRewardBadgeData GetDataForBadge(string groupIdentifier)
        {
            // The badge is always calculated for the local player within the given group.
            return mBadgeRewardProvider.CalculateReceivedBadge(mLocalPlayerId, groupIdentifier);
        }
    }
}
