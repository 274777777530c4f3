/*
 * Disposable main menu model that aggregates the menu's child view models: faction trophies,
 * inventory, league, daily quests, achievements, friends list, main goal, player, account and
 * master image. It pairs these with navigation delegates and actions for the loadout, launchers,
 * shop, leaderboard, coupons and matches. It also provides lookups for world-map buttons that
 * unlock by achievement or by tutorial save point.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IMainMenuViewModel : IDisposable
	{
	    IFactionTrophyOverviewViewModel FactionTrophyOverviewViewModel { get; }
		IInventoryViewModel InventoryViewModel { get; }
		ILeagueViewModel LeagueViewModel { get; }
        IDailyQuestOverviewViewModel DailyQuestOverviewViewModel { get; }
        IAchievementListViewModel AchievementListViewModel { get; }
		/// <summary>
		/// The friends list is held in an observable variable rather than exposed directly.
		/// </summary>
		IObservableVariable<IFriendsListViewModel> ObservableFriendsListViewModel { get; }
        IMainGoalDisplayViewModel MainGoalDisplayViewModel { get; }
        IPlayerViewModel PlayerViewModel { get; }
        IAccountMetaDataViewModel AccountMetaDataViewModel { get; }

		/// <summary>
		/// Returns a promise for the given match type, unlike the plain Action launchers below.
		/// </summary>
		Func<MatchType, IPromise<Nothing>> ShowLoadout { get; }
		Action ShowLeagueLauncher { get; }
		Action ShowCasualLauncher { get; }
		Action ShowComingSoonDialog { get;}
		Func<IPromise<Nothing>> ShowShop { get;}

	    /// <summary>
	    /// The overloads differ only by the optional unlocked and locked callbacks; the locked
	    /// callback receives a long.
	    /// </summary>
	    IUnlockableMainMenuButtonViewModel GetAchievementWorldMapButtonViewModel(int staticDataId, Action unlocked, Action<long> locked);
		IUnlockableMainMenuButtonViewModel GetAchievementWorldMapButtonViewModel(int staticDataId);
		IUnlockableMainMenuButtonViewModel GetSavePointWorldMapButtonViewModel(int staticDataId, Action unlocked, Action<long> locked);
	    IUnlockableMainMenuButtonViewModel GetSavePointWorldMapButtonViewModel(int staticDataId);

	    IObservableValue<int> ShellChargesAvailable { get; }

        Action ShowLeaderboard { get; }
        IClientMasterImageViewModel MasterimageViewModel { get; }

		/// <summary>
		/// Unlike the other delegates, this launcher is settable.
		/// </summary>
		Action ShowSurvivalModeLauncher { get; set; }
		void ShowAchievementRequiredScreen (long achievementServiceId);
		/// <summary>
		/// Both presentation-data lookups take the same static data id that the matching button
		/// overloads take.
		/// </summary>
		AchievementPresentationData GetAchievementPresentationDataForUnlockAchievementRequirement (int staticDataId);
	    void SkipTutorial();
		void ShowShopUI();
		AchievementPresentationData GetAchievementPresentationDataForUnlockSavePointRequirement(int staticDataId);
        void StartAiMatch();
		void OpenLoadoutScreen(MatchType matchType);
        void OpenCouponScene(Action onFinished);
	    void StartScriptedMatch();
	}
}
