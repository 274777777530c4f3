/*
 * Backs the main menu by handing out the child view models it is given, building unlockable button
 * view models from achievement or save-point unlock requirements, and starting the loadout and
 * shop flows. Each flow starts through a delegate property. The constructor points all four
 * assigned launchers (loadout, league, casual, shop) at the coming-soon dialog until a caller
 * assigns something else. The three loadout entry points share one pending-promise field, so only
 * one loadout flow can run at a time. The shop flow has a separate field. Achievement presentation
 * data is found by going from a service ID to an entry in the achievement container, then using
 * that entry's Id to index the presentation data.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Progression;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.DailyQuests;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;



namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    /// <summary>
    /// Holds injected services, lookup tables and callbacks, and uses them to answer the menu's
    /// requests. The only mutable state is the two pending-promise fields and the delegate
    /// properties.
    /// </summary>
    public sealed class MainMenuViewModel : IMainMenuViewModel, IDisposable
    {
        private readonly IObservableVariable<IFriendsListViewModel> mObservableFriendsListViewModel;
        private readonly IMainGoalDisplayViewModel mMainGoalDisplayViewModel;
        private readonly IClientMasterImageViewModel mMasterImageViewModel;
        private readonly IPlayerViewModel mPlayerViewModel;
        private readonly IAchievementServiceAdapter mAchievementServiceAdapter;
        private readonly AchievementFeatureUnlockRequirement[] mAchievementFeatureUnlockRequirements;
        private readonly SavePointFeatureUnlockRequirement[] mSavePointFeatureUnlockRequirements;
        private readonly AchievementContainer mAchievements;
        private readonly IPresentationData mPresentationData;
        private readonly Action<AchievementPresentationData> mShowAchievementRequiredScreen;
        private readonly IAccountMetaDataViewModel mAccountMetaDataViewModel;
        private readonly Action mSkipTutorialAction;
        /// <summary>
        /// Shared by OpenLoadoutScreen, StartAiMatch and StartScriptedMatch. While it is non-null,
        /// a loadout flow is pending and further calls from any of the three return at once. It is
        /// reset to null when the promise resolves or fails.
        /// </summary>
        private IPromise<Nothing> mShowLoadoutPromise;
        /// <summary>
        /// Non-null while a shop flow is pending, which blocks repeat calls to ShowShopUI. It is
        /// reset on success or error.
        /// </summary>
        private IPromise<Nothing> mShopPromise;
        private readonly IAchievementListViewModel mAchievementListViewModel;
        /// <summary>
        /// Created at 0 in the constructor, and nothing in this class assigns it a new value. It is
        /// exposed only through the read-only ShellChargesAvailable.
        /// </summary>
        private readonly IObservableVariable<int> mShellChargesAvailable;
        private readonly IDailyQuestOverviewViewModel mDailyQuestOverview;
        private readonly ILeagueViewModel mLeagueViewModel;
        private readonly IInventoryViewModel mInventoryViewModel;
        private readonly IFactionTrophyOverviewViewModel mFactionTrophyOverviewViewModel;
        /// <summary>
        /// Receives the completion callback that OpenCouponScene passes through unchanged.
        /// </summary>
        private readonly Action<Action> mShowCouponScene;

        /// <summary>
        /// Only stores the dependencies and installs the defaults. The coming-soon action is reused
        /// as the default for the loadout, league, casual and shop launchers.
        /// ShowSurvivalModeLauncher and ShowLeaderboard are not assigned here and stay null.
        /// </summary>
        public MainMenuViewModel(IFactionTrophyOverviewViewModel factionTrophyOverviewViewModel,
                                 IInventoryViewModel inventoryViewModel,
                                 ILeagueViewModel leagueViewModel,
                                 IDailyQuestOverviewViewModel dailyQuestOverview,
                                 IAchievementListViewModel achievementListViewModel,
                                 IObservableVariable<IFriendsListViewModel> observableFriendsListViewModel,
                                 IMainGoalDisplayViewModel mainGoalDisplayViewModel,
                                 IClientMasterImageViewModel masterImageViewModel,
                                 IPlayerViewModel playerViewModel,
                                 Action<Action> showCouponScene,
                                 Action showComingSoonDialog,
                                 IAchievementServiceAdapter achievementServiceAdapter,
                                 AchievementFeatureUnlockRequirement[] achievementFeatureUnlockRequirements,
                                 SavePointFeatureUnlockRequirement[] savePointFeatureUnlockRequirements,
                                 AchievementContainer achievements,
                                 IPresentationData presentationData,
                                 Action<AchievementPresentationData> showAchievementRequiredScreen,
                                 IEnumerable<IScriptedMissionDefinition> scriptedMissions,
                                 IAccountMetaDataViewModel accountMetaDataViewModel,
                                 Action skipTutorialAction)
        {
            mShowCouponScene = showCouponScene;
            mFactionTrophyOverviewViewModel = factionTrophyOverviewViewModel;
            mInventoryViewModel = inventoryViewModel;
            mLeagueViewModel = leagueViewModel;
            mDailyQuestOverview = dailyQuestOverview;
            mAchievementListViewModel = achievementListViewModel;
            mObservableFriendsListViewModel = observableFriendsListViewModel;
            mMainGoalDisplayViewModel = mainGoalDisplayViewModel;
            mMasterImageViewModel = masterImageViewModel;
            mPlayerViewModel = playerViewModel;
            mAchievementServiceAdapter = achievementServiceAdapter;
            mAchievementFeatureUnlockRequirements = achievementFeatureUnlockRequirements;
            mSavePointFeatureUnlockRequirements = savePointFeatureUnlockRequirements;
            mAchievements = achievements;
            mPresentationData = presentationData;
            mShowAchievementRequiredScreen = showAchievementRequiredScreen;
            mAccountMetaDataViewModel = accountMetaDataViewModel;
            mSkipTutorialAction = skipTutorialAction;

            ShowComingSoonDialog = showComingSoonDialog;

            // The default loadout launcher ignores the requested match type and only shows the
            // coming-soon dialog.
            ShowLoadout = _ => ShowComingSoonDialogWithPromise();
            ShowLeagueLauncher = ShowComingSoonDialog;
            ShowCasualLauncher = ShowComingSoonDialog;
            // Uses the promise-returning wrapper, because ShowShopUI needs a promise to track
            // whether the shop is pending.
            ShowShop = ShowComingSoonDialogWithPromise;

            mShellChargesAvailable = new ObservableInt(0);

            ScriptedMissions = scriptedMissions;
        }

        /// <summary>
        /// Adapts the plain coming-soon action to the promise-returning delegate shape. It shows
        /// the dialog, then returns a promise already set with a Nothing value, so no later step is
        /// needed to complete it.
        /// </summary>
        private IPromise<Nothing> ShowComingSoonDialogWithPromise()
        {
            ShowComingSoonDialog();
            return new Promise<Nothing>().Set(new Nothing());
        }

        public IFactionTrophyOverviewViewModel FactionTrophyOverviewViewModel { get { return mFactionTrophyOverviewViewModel; } }
        public IInventoryViewModel InventoryViewModel { get { return mInventoryViewModel; } }
        public ILeagueViewModel LeagueViewModel { get { return mLeagueViewModel; } }
        public IDailyQuestOverviewViewModel DailyQuestOverviewViewModel {get { return mDailyQuestOverview; }}
        public IAchievementListViewModel AchievementListViewModel { get { return mAchievementListViewModel; } }

        public IObservableVariable<IFriendsListViewModel> ObservableFriendsListViewModel { get { return mObservableFriendsListViewModel; } }
        public IMainGoalDisplayViewModel MainGoalDisplayViewModel { get { return mMainGoalDisplayViewModel; } }
        public IPlayerViewModel PlayerViewModel { get { return mPlayerViewModel; } }
        public IAccountMetaDataViewModel AccountMetaDataViewModel { get { return mAccountMetaDataViewModel; } }
        /// <summary>
        /// The public setter lets the owner replace the coming-soon default with the real loadout
        /// flow. A null value makes the loadout entry points do nothing.
        /// </summary>
        public Func<MatchType, IPromise<Nothing>> ShowLoadout { get; set; }
        public Action ShowLeagueLauncher { get; set; }
        public Action ShowCasualLauncher { get; set; }
        public Action ShowSurvivalModeLauncher { get; set; }
        public Action ShowLeaderboard { get; set; }
        public IClientMasterImageViewModel MasterimageViewModel { get { return mMasterImageViewModel; } }
        public Action ShowComingSoonDialog { get; private set; }
        /// <summary>
        /// Setting this to null makes ShowShopUI return without doing anything.
        /// </summary>
        public Func<IPromise<Nothing>> ShowShop { get; set; }
        public IObservableValue<int> ShellChargesAvailable { get { return mShellChargesAvailable; } }
        public IEnumerable<IScriptedMissionDefinition> ScriptedMissions { get; private set; }

        /// <summary>
        /// Convenience overload that passes no-op callbacks for both the unlocked and locked cases.
        /// </summary>
        public IUnlockableMainMenuButtonViewModel GetAchievementWorldMapButtonViewModel(int staticDataId)
        {
            return GetAchievementWorldMapButtonViewModel(staticDataId, () => { }, _ => { });
        }

        /// <summary>
        /// Takes the first requirement whose ID matches. If none matches, the show, unlock and hide
        /// achievement IDs all fall back to 0. For example, an ID of 7 absent from the array yields
        /// a button built with 0, 0 and 0. The service adapter and both callbacks go to the new
        /// button view model unchanged.
        /// </summary>
        public IUnlockableMainMenuButtonViewModel GetAchievementWorldMapButtonViewModel(int staticDataId, Action unlocked, Action<long> locked)
        {
            var achievementFeatureUnlockRequirement = mAchievementFeatureUnlockRequirements.FirstOrDefaultAotCompatible(a => a.ID == staticDataId);
            var showAchievementStaticDataId = achievementFeatureUnlockRequirement != null ? achievementFeatureUnlockRequirement.ShowOnAchievement : 0;
            var unlockAchievementStaticDataId = achievementFeatureUnlockRequirement != null ? achievementFeatureUnlockRequirement.UnlockOnAchievement : 0;
            var hideAchievementStaticDataId = achievementFeatureUnlockRequirement != null ? achievementFeatureUnlockRequirement.HideOnAchievement : 0;

            return new UnlockableAchievementMainMenuButtonViewModel(
                    mAchievementServiceAdapter,
                    showAchievementStaticDataId,
                    unlockAchievementStaticDataId,
                    hideAchievementStaticDataId,
                    unlocked,
                    locked);
        }

        /// <summary>
        /// Convenience overload with no-op unlocked and locked callbacks.
        /// </summary>
        public IUnlockableMainMenuButtonViewModel GetSavePointWorldMapButtonViewModel(int staticDataId)
        {
            return GetSavePointWorldMapButtonViewModel(staticDataId, () => { }, _ => { });
        }

        /// <summary>
        /// Reads the show, unlock and hide save points plus the associated achievement from the
        /// first requirement with a matching ID. The save-point values are held in variables named
        /// after achievements. When no requirement matches, all four values are 0. The button is
        /// built on the account metadata view model rather than the achievement service adapter.
        /// </summary>
        public IUnlockableMainMenuButtonViewModel GetSavePointWorldMapButtonViewModel(int staticDataId, Action unlocked, Action<long> locked)
        {
            var savePointRequirement = mSavePointFeatureUnlockRequirements.FirstOrDefaultAotCompatible(a => a.ID == staticDataId);
            var foundsavePointRequirement = savePointRequirement != null;
            var showAchievementStaticDataId = foundsavePointRequirement ? savePointRequirement.ShowAtSavePoint : 0;
            var unlockAchievementStaticDataId = foundsavePointRequirement ? savePointRequirement.UnlockAtSavePoint : 0;
            var hideAchievementStaticDataId = foundsavePointRequirement ? savePointRequirement.HideAtSavePoint : 0;
            var achievemntId = foundsavePointRequirement ? savePointRequirement.AssociatedAchievement : 0;

            return new UnlockableSavePointMainMenuButtonViewModel(
                mAccountMetaDataViewModel,
                showAchievementStaticDataId,
                unlockAchievementStaticDataId,
                hideAchievementStaticDataId,
                achievemntId,
                unlocked,
                locked);
        }

        /// <summary>
        /// Resolves the presentation data for the given service ID and hands it to the injected
        /// callback.
        /// </summary>
        public void ShowAchievementRequiredScreen(long achievementServiceId)
        {
            var achievementData = GetAchievementPresentationDataForServiceId(achievementServiceId);
            mShowAchievementRequiredScreen(achievementData);
        }

        /// <summary>
        /// Returns null when no achievement requirement has this ID. Otherwise it passes the
        /// requirement's UnlockOnAchievement value as a service ID to the shared lookup.
        /// </summary>
        public AchievementPresentationData GetAchievementPresentationDataForUnlockAchievementRequirement(int staticDataId)
        {
            var achievementFeatureUnlockRequirement = mAchievementFeatureUnlockRequirements.FirstOrDefaultAotCompatible(a => a.ID == staticDataId);

            return achievementFeatureUnlockRequirement == null ? null : GetAchievementPresentationDataForServiceId(achievementFeatureUnlockRequirement.UnlockOnAchievement);
        }

        /// <summary>
        /// Same pattern as the achievement variant, but it resolves the requirement's
        /// AssociatedAchievement. It returns null when no save-point requirement matches.
        /// </summary>
        public AchievementPresentationData GetAchievementPresentationDataForUnlockSavePointRequirement(int staticDataId)
        {
            var savePointFeatureUnlockRequirement =
                mSavePointFeatureUnlockRequirements.FirstOrDefaultAotCompatible(a => a.ID == staticDataId);

            return savePointFeatureUnlockRequirement == null
                       ? null
                       : GetAchievementPresentationDataForServiceId(savePointFeatureUnlockRequirement.AssociatedAchievement);
        }

        /// <summary>
        /// Forwards directly to the injected skip-tutorial action.
        /// </summary>
        public void SkipTutorial()
        {
            mSkipTutorialAction();
        }

        /// <summary>
        /// Returns early when no shop delegate is set or a shop promise is still pending, so
        /// repeated taps open only one shop flow.
        /// </summary>
        public void ShowShopUI()
        {
            if (ShowShop == null)
            {
                return;
            }

            if (mShopPromise != null)
            {
                return;
            }

            // The field is assigned before the handlers are attached, so the handlers that reset
            // it act on this promise.
            mShopPromise = ShowShop();
            // Both outcomes reset the field so the shop can be opened again. On error, the
            // promise's error message is also logged as a warning.
            mShopPromise
                .Then(_ => mShopPromise = null)
                .OnError(promise =>
                {
                    mShopPromise = null;
                    RENSAREN.Core.Compability.Logging.Logger.Warning("MainMenuViewModel.ShowShopUI(): Error:\n{0}", promise.Error.Message);
                });
        }

        /// <summary>
        /// Uses the caller's match type. It shares the same guard and pending field as the AI and
        /// scripted match starters, so any pending loadout flow blocks all three.
        /// </summary>
        public void OpenLoadoutScreen(MatchType matchType)
        {
            if (ShowLoadout == null)
            {
                return;
            }

            if (mShowLoadoutPromise != null)
            {
                return;
            }

            mShowLoadoutPromise = ShowLoadout(matchType);
            // Reset on success or error so the next loadout request can proceed. On failure, the
            // error message is logged.
            mShowLoadoutPromise
                .Then(_ => mShowLoadoutPromise = null)
                .OnError(promise =>
                {
                    mShowLoadoutPromise = null;
                    RENSAREN.Core.Compability.Logging.Logger.Warning("MainMenuViewModel.StartAiMatch(): Error:\n{0}", promise.Error.Message);
                });
        }

        /// <summary>
        /// Passes the completion callback straight to the injected coin-scene action without
        /// tracking it.
        /// </summary>
        public void OpenCouponScene(Action onFinished)
        {
            mShowCouponScene(onFinished);
        }

        /// <summary>
        /// Same flow as OpenLoadoutScreen, with the match type fixed to VsArtificialIntelligence.
        /// </summary>
        public void StartAiMatch()
        {
            if (ShowLoadout == null)
            {
                return;
            }

            if (mShowLoadoutPromise != null)
            {
                return;
            }

            mShowLoadoutPromise = ShowLoadout(MatchType.VsArtificialIntelligence);
            // Clears the shared loadout field whichever way the promise finishes. Errors are
            // logged as warnings.
            mShowLoadoutPromise
                .Then(_ => mShowLoadoutPromise = null)
                .OnError(promise =>
                {
                    mShowLoadoutPromise = null;
                    RENSAREN.Core.Compability.Logging.Logger.Warning("MainMenuViewModel.StartAiMatch(): Error:\n{0}", promise.Error.Message);
                });
        }

        /// <summary>
        /// Same flow as OpenLoadoutScreen, with the match type fixed to Scripted.
        /// </summary>
        public void StartScriptedMatch()
        {
            if (ShowLoadout == null)
            {
                return;
            }

            if (mShowLoadoutPromise != null)
            {
                return;
            }

            mShowLoadoutPromise = ShowLoadout(MatchType.Scripted);
            // Clears the shared loadout field on resolve or error so that later requests are not
            // blocked.
            mShowLoadoutPromise
                .Then(_ => mShowLoadoutPromise = null)
                .OnError(promise =>
                {
                    mShowLoadoutPromise = null;
                    RENSAREN.Core.Compability.Logging.Logger.Warning("MainMenuViewModel.StartAiMatch(): Error:\n{0}", promise.Error.Message);
                });
        }

        /// <summary>
        /// Takes the first achievement entry whose ServiceId equals the argument. That entry's Id,
        /// cast to int, then selects the presentation data.
        /// </summary>
        private AchievementPresentationData GetAchievementPresentationDataForServiceId(long serviceId)
        {
            var achivementData = mAchievements.First(a => a.ServiceId == serviceId);

            return mPresentationData.Achievements((int)achivementData.Id);
        }

        /// <summary>
        /// Disposes only the league, daily quest and achievement list view models, reached through
        /// their properties. The other injected view models are not disposed here.
        /// </summary>
        public void Dispose()
        {
            LeagueViewModel.Dispose();
            DailyQuestOverviewViewModel.Dispose();
            AchievementListViewModel.Dispose();
        }
    }
}
