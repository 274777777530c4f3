/*
 * Builds view models for another player from a PlayerInfo record. It looks up the avatar icon in
 * the static master image data, works out a league tier from the player's league points against
 * the current league, and adds a friendship view model. Every collaborator comes in through the
 * constructor and is held read-only, so the factory keeps no changing state and its methods can be
 * called in any order. The guid passed in is compared with the own account id to mark whether the
 * player is the local account.
 */
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Time;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MasterImages;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.NGUI.DataBinding;
using System;
using System.Linq;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    public class OtherPlayerViewModelFactory : IOtherPlayerViewModelFactory
    {
        private readonly IStaticMetagameplayData mStaticMetagameplaydata;
        private readonly IObservableValue<IChatChannelViewModel> mChatChannelViewModel;
        private readonly IFriendsListController mFriendsList;
        private readonly IErrorView mErrorView;
        private readonly Guid mOwnAccountId;
        private readonly IAccountMetaDataViewModel mAccountMetaDataViewModel;
        private readonly ATimeProvider mTimeProvider;

        public OtherPlayerViewModelFactory(IStaticMetagameplayData staticMetagameplaydata, IObservableValue<IChatChannelViewModel> chatChannelViewModel, 
            IFriendsListController friendsList, IErrorView errorView, Guid ownAccountId, IAccountMetaDataViewModel accountMetaDataViewModel, ATimeProvider timeProvider)
        {
            mStaticMetagameplaydata = staticMetagameplaydata;
            mChatChannelViewModel = chatChannelViewModel;
            mFriendsList = friendsList;
            mErrorView = errorView;
            mOwnAccountId = ownAccountId;
            mAccountMetaDataViewModel = accountMetaDataViewModel;
            mTimeProvider = timeProvider;
        }

        /// <summary>
        /// The friendship view model is flagged as self when the guid equals the own account id.
        /// The statistics logger comes from its shared instance rather than from the constructor.
        /// </summary>
        private IFriendshipViewModel CreateFriendshipViewModel(Guid player)
        {
            return new FriendshipViewModel(player, mFriendsList, mErrorView, mOwnAccountId == player, mAccountMetaDataViewModel, StatisticsEventLogger.Instance);
        }

        /// <summary>
        /// The guid is passed separately from playerInfo and is used for identity, the friendship
        /// lookup and the self flag. The image may come back as an empty string and the tier as
        /// null.
        /// </summary>
        public IOtherPlayerViewModel CreateViewModelFromPlayerInfo(Guid guid, PlayerInfo playerInfo)
        {
            return new OtherPlayerViewModel(guid, playerInfo.DisplayName, FetchMasterImage(playerInfo), playerInfo.PlayerLevel, FetchLeagueTier(playerInfo), mChatChannelViewModel, CreateFriendshipViewModel(guid), guid == mOwnAccountId);
        }

        /// <summary>
        /// Returns null when no season of the current league has started yet. It also returns null
        /// when the player's points are dated before the latest started season began. Otherwise it
        /// returns the tier whose lower bound is inclusive and upper bound exclusive around the
        /// points, or null if none fits. For example, with tiers 0–100 and 100–200, 100 points give
        /// the second tier.
        /// </summary>
        private LeagueTier FetchLeagueTier(PlayerInfo playerInfo)
        {
            League league = mStaticMetagameplaydata.CurrentLeague;
            IEnumerable<LeagueSeason> startedLeagueSeasons = league.Seasons
                .Where(leagueSeason => leagueSeason.StartDate <= mTimeProvider.UtcNow);
            if (!startedLeagueSeasons.Any())
            {
                return null;
            }
            // Picks the started season with the latest start date by sorting start ticks in
            // descending order and taking the first.
            LeagueSeason currentLeagueSeason = startedLeagueSeasons
                .OrderByDescendingAotCompatible(leagueSeason => (float)leagueSeason.StartDate.Ticks)
                .First();
            LeagueTiers leagueTiers = league.Tiers;

            IEnumerable<LeagueTier> tieringTiers = leagueTiers
                .OrderByAotCompatible(tier => (float)tier.LowerLeaguePointsBound);
            // Because tiers are sorted by lower bound, the lowest-starting tier wins if ranges
            // overlap.
            LeagueTier queriedTier = tieringTiers.FirstOrDefaultAotCompatible(t => t.LowerLeaguePointsBound <= playerInfo.LeaguePoints && t.UpperLeaguePointsBound > playerInfo.LeaguePoints);
            // Points recorded before the current season started count as stale and yield no tier.
            return currentLeagueSeason.StartDate <= playerInfo.LeaguePointsDate ? queriedTier : null;
        }
        
        /// <summary>
        /// Returns an empty string when no master image has an id equal to the avatar image value
        /// cast to ulong.
        /// </summary>
        private string FetchMasterImage(PlayerInfo playerInfo)
        {
            MasterImageData masterImageData = mStaticMetagameplaydata.MasterImages.FirstOrDefaultAotCompatible(i => i.Id == (ulong) playerInfo.AvatarImage);
            return masterImageData != null ? masterImageData.Icon : String.Empty;
        }
    }
}
