/*
 * Runs the statistics step of the mission end screen. Show fetches the center dialog from the
 * scene, hooks its continue button and fills it with the turn count and match duration. It then
 * builds one player dialog for the local player on the left anchor and one for the opponent on the
 * right anchor, each filled from the match statistics provider by player id. Hide hides the center
 * dialog and every player dialog, then broadcasts that the debriefing is over, and it relies on
 * Show having run because it uses the center dialog that Show fetched. Dispose unhooks the button
 * and disposes everything Show created.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.UserInterface.MissionEndScene;
using RENSAREN.Client.Interfaces.UserInterface.StatisticsCenterDialog;
using System;
using System.Linq;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.StatisticsPlayerDialog;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.Metagameplay.Friends;
using RENSAREN.Client.Mission.State;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.UserInterface.MissionEndScreen {
	class StatisticsScreenState : AMissionEndScreenState {
		private readonly IMatchStatisticsProvider mMatchStatisticsProvider;
		private readonly IUiConfiguration mUIConfiguration;
		private readonly IErrorView mErrorView;
		private readonly IFriendsListController mFriendsList;
		private readonly IAccountMetaDataViewModel mAccountMetaDataViewModel;
		private readonly string mClientEndTexture;
		private readonly string mOpponentEndTexture;
		private readonly bool mIsWon;
		private readonly IClientPlayerInfoCollection mPlayerInfos;
		private readonly ulong mPlayerId;
		/// <summary>
		/// Holds the player dialogs built in Show, so that Hide and Dispose can reach them later.
		/// </summary>
		private readonly System.Collections.Generic.List<StatisticsPlayerDialogLogic> mPlayerDialogs;
		private IStatisticsCenterDialog mStatisticsCenterDialog;
		private IClientMasterImageViewModel mClientMasterImageViewModel;

		public StatisticsScreenState(IMissionEndScene missionEndSceneLogic, IClientPlayerInfoCollection playerInfos,
			Action continueAction, bool isWon, ulong playerId, IMatchStatisticsProvider matchStatisticsProvider,
			IUiConfiguration uiConfiguration, IErrorView errorView, IFriendsListController friendsList,
			IAccountMetaDataViewModel accountMetaDataViewModel, IClientMasterImageViewModel clientMasterImageViewModel)
			: base(missionEndSceneLogic, continueAction) {
			mPlayerInfos = playerInfos;
			mPlayerId = playerId;
			mMatchStatisticsProvider = matchStatisticsProvider;
			mUIConfiguration = uiConfiguration;
			mErrorView = errorView;
			mFriendsList = friendsList;
			mAccountMetaDataViewModel = accountMetaDataViewModel;
			mClientMasterImageViewModel = clientMasterImageViewModel;
			mPlayerDialogs = new System.Collections.Generic.List<StatisticsPlayerDialogLogic>();
			mIsWon = isWon;
		}

		public override void Show() {
			// Guards against a second Show, which would subscribe the continue handler twice and
			// build duplicate player dialogs.
			if (IsShown) {
				return;
			}

			base.Show();

			mStatisticsCenterDialog = MissionEndSceneLogic.GetStatisticsCenterDialog();
			mStatisticsCenterDialog.ContinueButton.OnClick += OnContinueButtonClick;

			var totalTurns = mMatchStatisticsProvider.GetTurnCount();
			var duration = mMatchStatisticsProvider.GetDuration();
			mStatisticsCenterDialog.SetData(totalTurns, duration);
			mStatisticsCenterDialog.Show();

			var winnerPlayerId = mMatchStatisticsProvider.GetWinnerPlayerId();
			var loserPlayerId = mMatchStatisticsProvider.GetLoserPlayerId();

			// If the local id equals the winner id, the opponent is the loser; in every other case
			// the opponent is taken to be the winner. For example, local 5, winner 5 and loser 9
			// give 9, while local 5, winner 9 and loser 5 give 9.
			var opponentPlayerId = mPlayerId == winnerPlayerId ? loserPlayerId : winnerPlayerId;

			// LINQ First throws if the collection has no non-opponent entry, and the same holds
			// for the opponent lookup below.
			var ownPlayerInfo = mPlayerInfos.First((IClientPlayerInfo p) => !p.IsOpponent);
			SetupPlayerDialog(ownPlayerInfo, mClientMasterImageViewModel.MasterImagePath.Value, mPlayerId, MissionEndSceneLogic.GetAnchorStatisticsDialogLeft().GameObject, mIsWon);

			var opponentPlayerInfo = mPlayerInfos.First((IClientPlayerInfo p) => p.IsOpponent);
			// The opponent's panel shows its avatar icon instead of the master image, and its win
			// flag is the inverse of the local result.
			SetupPlayerDialog(opponentPlayerInfo, opponentPlayerInfo.AvatarIcon, opponentPlayerId, MissionEndSceneLogic.GetAnchorStatisticsDialogRight().GameObject, !mIsWon);

			// IsShown is set only after both player dialogs exist.
			IsShown = true;
		}

		private void SetupPlayerDialog(IClientPlayerInfo playerInfo, string avatarIcon, ulong playerId, UnityEngine.GameObject anchor, bool isWon) {
			var dialogLogic = new StatisticsPlayerDialogLogic(null);
			dialogLogic.InitializeWithAnchor(anchor, delegate { });

			// Human names are shown as they are, while any other name is treated as a localization
			// key and translated.
			var name = playerInfo.IsHumanPlayer ? playerInfo.Name : LocalizationManager.Instance.TranslateText(playerInfo.Name);

			FriendshipViewModel friendshipViewModel = null;

			// Only a human opponent gets a friendship view model; every other dialog receives
			// null.
			if (playerInfo.IsHumanPlayer && playerInfo.IsOpponent) {
				friendshipViewModel = new FriendshipViewModel(playerInfo.AccountHash, mFriendsList, mErrorView, false, mAccountMetaDataViewModel, StatisticsEventLogger.Instance);
				Logger.Info("accountHash {0}, friendsListLength {1}", playerInfo.AccountHash, mFriendsList.AmountOfFriends);
			}
			
			var shipName = mMatchStatisticsProvider.GetShipName(playerId);
			var coreHealthLeft = mMatchStatisticsProvider.GetCoreHealthLeft(playerId);
			var shellsUsed = mMatchStatisticsProvider.GetShellCountUsed(playerId);
			var championsKilled = mMatchStatisticsProvider.GetChampionsKilled(playerId);
			var damageToShip = mMatchStatisticsProvider.GetDamageToShip(playerId);
			// Only the local player's dialog shows a profile picture.
			var showProfilePicture = !playerInfo.IsOpponent;

			dialogLogic.SetData(name, shipName, coreHealthLeft, shellsUsed, championsKilled, damageToShip, isWon, avatarIcon, showProfilePicture, mUIConfiguration, friendshipViewModel);
			dialogLogic.Show();
			mPlayerDialogs.Add(dialogLogic);
		}

		public override void Hide() {
			mStatisticsCenterDialog.Hide();
			mPlayerDialogs.Apply(p => p.Hide());
			BattleStateEventMessagingSystem.Instance.SendMessage(new DebriefingIsOverEvent());
		}

		public override void Dispose() {
			// The center dialog is null if Show never ran, so unhooking the button and disposing
			// it happen only after Show.
			if (mStatisticsCenterDialog != null) {
				mStatisticsCenterDialog.ContinueButton.OnClick -= OnContinueButtonClick;
				mStatisticsCenterDialog.Dispose();
				mStatisticsCenterDialog = null;
			}

			// The player dialogs are disposed but stay in the list.
			mPlayerDialogs.Apply(p => p.Dispose());
		}
	}
}
