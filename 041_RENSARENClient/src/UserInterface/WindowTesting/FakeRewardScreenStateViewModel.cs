/*
 * Drives the match reward screen from a serializable RewardScreenData preset instead of a real
 * match result. FakeRewardScreenStateViewModel seeds observable experience, soft currency and
 * league points from the preset's initial values. Each Apply or Claim call adds a reward onto
 * those values, so the screen's bound counters move from the preset. Badges are looked up by group
 * identifier in RewardBadgeEntries, both for their display data and for the currency they add. The
 * mission bonus and experience-reward checks all answer false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.Timelines.Interfaces;

using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

namespace RENSAREN.Client.UserInterface.WindowTesting
{
    [Serializable]
    public class RewardScreenData
    {
        public int              InitialXp;
        public int              InitialSoftCurrency;
        public int              InitialLeaguePoints;
        public bool             IsLeagueMatch;

        public int              ExperienceReward;
        public int              LeaguePointsReward;

        /// <summary>
        /// Each entry's GroupIdentifier must be unique and must match the groups the screen asks
        /// for, because both lookups use Single.
        /// </summary>
        public List<RewardBadgeEntry> RewardBadgeEntries;
    }

    [Serializable]
    public class RewardBadgeEntry
    {
        public string           GroupIdentifier;
        public string           Title;
        public string           Icon;
        public int              SoftCurrencyReward;
    }

    public partial class FakeRewardScreenStateViewModel : IRewardScreenStateViewModel
    {
        /// <summary>
        /// Only the starting counters and the league flag are read here. Reward amounts are read
        /// from mData at each Apply call, so edits to the preset after construction still reach
        /// them.
        /// </summary>
        public FakeRewardScreenStateViewModel(RewardScreenData data)
        {
            mData = data;
            mExperience.Value = data.InitialXp;
            mSoftCurrency.Value = data.InitialSoftCurrency;
            mLeaguePoints.Value = data.InitialLeaguePoints;

            // IsLeagueMatch alone decides what HasLeaguePointsReward returns.
            mHasLeaguePointsReward = data.IsLeagueMatch;
            mPlayerOutcomeTexturePath = "GUI/Textures/General/victory_01";
        }

        public IObservableValue<int> Experience { get { return mExperience; } }

        public IObservableValue<int> SoftCurrency { get { return mSoftCurrency; } }

        public IObservableValue<int> LeaguePoints { get { return mLeaguePoints; } }

        public void ApplyTemporaryExperienceReward()
        {
            // Each call adds the reward again: starting at 1000 with a reward of 500, two calls
            // give 2000.
            mExperience.Value += mData.ExperienceReward;
        }

        public void ApplySoftCurrencyReward(string groupIdentifier)
        {
            // Single throws InvalidOperationException when no entry, or more than one entry, has
            // the given group identifier. A null RewardBadgeEntries list throws as well.
            mSoftCurrency.Value += mData.RewardBadgeEntries
                                        .Single(r => r.GroupIdentifier == groupIdentifier)
                                        .SoftCurrencyReward;
        }

        public void ApplyLeaguePointsReward()
        {
            mLeaguePoints.Value += mData.LeaguePointsReward;
        }

        public string PlayerOutcomeTexturePath { get { return mPlayerOutcomeTexturePath; } }

        /// <summary>
        /// Each read builds a new default LeagueReward.
        /// </summary>
        public LeagueReward LeagueTierRewardData { get { return new LeagueReward(); } }

        public MatchOutcomeType MatchOutcomeType { get; private set; }

        public bool HasLeaguePointsReward()
        {
            return mHasLeaguePointsReward;
        }

        public bool ReceivesExperienceReward()
        {
            return false;
        }

        public bool HasMissionBonusPointReward()
        {
            return false;
        }

        public bool CanClaimMissionBonusReward()
        {
            return false;
        }

        public void ApplyMissionBonusPointReward()
        {
            
        }

        public bool CanClaimAfterMissionBonusPointApply()
        {
            // Both checks return false in this class, so this reads false.
            return CanClaimMissionBonusReward() || HasMissionBonusPointReward();
        }

        /// <summary>
        /// The bonus soft currency goes onto the shown soft currency, as a claimed badge does.
        /// </summary>
        public void ClaimMissionBonusReward()
        {
            mSoftCurrency.Value += (int)MissionBonusSoftCurrrencyReward;
        }

        /// <summary>
        /// The preset has no league tiers, so every value reads as outside the top tier: points
        /// modulo 100.
        /// </summary>
        public string FormatLeaguePointsForText(int leaguePoints)
        {
            // Worked: 250 gives "50" and 100 gives "0". C# remainder keeps the sign, so -30 gives
            // "-30". Invariant culture keeps the digits the same in every locale.
            return (leaguePoints % 100).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public MatchRewardBadgeData GetDataForBadge(string groupIdentifier)
        {
            // Same Single lookup as ApplySoftCurrencyReward, with the same exceptions for missing
            // or repeated groups.
            var badge = mData.RewardBadgeEntries.Single(r => r.GroupIdentifier == groupIdentifier);

            return new MatchRewardBadgeData
            {
                    Group = groupIdentifier,
                    Icon = badge.Icon,
                    Sc = badge.SoftCurrencyReward,
                    Title = badge.Title
            };
        }

        public IMissionBonusRewardViewModel AvailableMissionBonusRewards { get; set; }

        public IObservableValue<int> ExperienceRequired { get; set; }

        public IAccountMetaDataViewModel AccounMetaDataViewModel { get; set; }

        public string PlayerAvatar { get; set; }

        public IPlayerLevelDataLookup PlayerLevelDataLookup { get; private set; }

        public int AmountOfMissionBonusPointsNeededForReward { get; set; }

        public IObservableValue<int> LeagueRank { get; set; }

        public long MissionBonusSoftCurrrencyReward { get; private set; }

        private readonly RewardScreenData mData;
        /// <summary>
        /// These observables are created at field initialization, before the constructor body
        /// assigns their starting values.
        /// </summary>
        private readonly IObservableVariable<int> mExperience = new ObservableInt();
        private readonly IObservableVariable<int> mSoftCurrency = new ObservableInt();
        private readonly IObservableVariable<int> mLeaguePoints = new ObservableInt();

        private readonly bool mHasLeaguePointsReward;

        private readonly string mPlayerOutcomeTexturePath;
    }
}
