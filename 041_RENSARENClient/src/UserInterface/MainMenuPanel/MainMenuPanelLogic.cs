/*
 * Drives the main menu panel. It maps named nodes of a prefab loaded from an asset bundle to logic
 * UI elements. Once SetData supplies a main menu view model and host callbacks, it binds each
 * button, progress bar, label and notification marker to observable values in that model. The
 * constructor builds the elements, and SetData stores the callbacks and runs one Bind method per
 * group before it initializes the shared binding repository. Child panels for league progression
 * and AI stars are attached through the host's add and remove callbacks, and faction trophy scenes
 * are created on demand. Map labels are refreshed by tasks on the UI context's update dispatcher,
 * which Dispose unschedules.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.Implementations; 
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;
using Dalvevio.Unity.Interfaces.LogicConnection;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesClaimScene;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesScene;
using RENSAREN.Client.Interfaces.UserInterface.MainGoalDisplayScene;
using RENSAREN.Client.Interfaces.UserInterface.MainMenuPanel;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.LeagueProgressionPanel;
using RENSAREN.Client.UserInterface.ProgressStarPanel;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Mission;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Mission;
using UnityEngine; 
using LocalizationManagment = Dalvevio.Unity.LocalizationManagment;


namespace RENSAREN.Client.UserInterface.MainMenuPanel
{
    /// <summary>
    /// Used in two phases. The constructor creates the element wrappers, and SetData must run
    /// before Show, because Show reads the inventory notification view model that only SetData
    /// stores. Show and Hide also flip mIsVisible, which the league progression child panel
    /// observes.
    /// </summary>
    public class MainMenuPanelLogic : AParsedUserInterfaceBase, IMainMenuPanel
    {
        #region fields

        /// <summary>
        /// Read by every Bind method and disposed in Dispose, so this panel ends the view model's
        /// lifetime together with its own.
        /// </summary>
        private IMainMenuViewModel mMainMenuViewModel;
        private IMainGoalDisplayScene mMainGoalDisplayScene;
        private Action mOpenPlayerProfile;
        /// <summary>
        /// Repeating task that rewrites the next-map countdown label. BindMapGroup creates it only
        /// when it is null, so a second SetData call reschedules the same instance instead of
        /// making another.
        /// </summary>
        private RepeatedTask mUpdateNextMapLabelTask;
        /// <summary>
        /// One-shot task that calls UpdateCurrentMapLabelAndTexture again after the next map
        /// starts. Each run of that method aborts the pending task before it schedules a new one,
        /// so at most one is pending.
        /// </summary>
        private DelayTask mNextMapTransitionTask;
        private Action<Action> mOpenDailyQuestOverview;
        /// <summary>
        /// Built in SetData from the addPanel callback. It anchors a child panel at a logic game
        /// object by wrapping that object's connector GameObject in a DynamicAnchorWrapper.
        /// </summary>
        private Action<IUserInterfaceBase, ILogicGameObject> mAddPanelAdvanced;
        private Action<IUserInterfaceBase, IAnchorWrapper> mAddPanel;
        private IInventoryNotificationViewModel mInventoryNotificationViewModel;
        /// <summary>
        /// Non-null only while the overview scene is shown. Its hide callback sets it back to null,
        /// and FactionTrophiesButtonClicked checks it so that a second click does not open another
        /// copy.
        /// </summary>
        private IFactionTrophiesScene mFactionTrophiesScene;
        /// <summary>
        /// Same rule as mFactionTrophiesScene, for the claim scene: set when shown, cleared by the
        /// scene's hide callback.
        /// </summary>
        private IFactionTrophiesClaimScene mFactionTrophiesClaimScene;
        private RepeatedTask mUpdateGeneratorLabelTask;
        /// <summary>
        /// Receives an id from the whale challenge button and is called with it when that button's
        /// click action runs.
        /// </summary>
        private Action<int> mStartChallenge;
        private Func<IFactionTrophiesScene> mCreateFactionTrophiesScene;
        private Func<IFactionTrophiesClaimScene> mCreateFactionTrophiesClaimScene;
        /// <summary>
        /// Child panel created in BindLeagueProgression and anchored under
        /// Anchor_LeagueProgression.
        /// </summary>
        private LeagueProgressionPanelLogic mLeagueProgressionPanelLogic;
        /// <summary>
        /// Host callback used by OnAIEloChange to detach old star panels before adding
        /// replacements.
        /// </summary>
        private Action<IUserInterfaceBase> mRemovePanel;
        private IBalanceViewModels mBalanceViewModels;
        /// <summary>
        /// Holds every top-level binding and click handler registered by the Bind methods. SetData
        /// calls Initialize after all of them are registered, and Dispose releases them.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Every button view model passed through SetUpMainMenuButton is kept here so that Dispose
        /// can dispose each one.
        /// </summary>
        private readonly List<IUnlockableMainMenuButtonViewModel> mMainMenuButtons = new List<IUnlockableMainMenuButtonViewModel>();
        /// <summary>
        /// Star panels currently attached to the six AI anchors. OnAIEloChange removes and clears
        /// these before it adds six new ones, so the stars never pile up.
        /// </summary>
        private readonly List<ProgressStarPanelLogic> mProgressStarPanels = new List<ProgressStarPanelLogic>();
        /// <summary>
        /// Starts true. Show sets it to true and Hide sets it to false, and the league progression
        /// panel receives the same observable in SetData.
        /// </summary>
        private readonly IObservableVariable<bool> mIsVisible = new ObservableBool(true);
        /// <summary>
        /// Unlock state of the daily quest button at the moment SetData bound it.
        /// OnDailyQuestUnlockChange compares later unlock changes against this snapshot.
        /// </summary>
        private bool mIsDailyQuestsButtonUnlocked;
        /// <summary>
        /// Supplies the config flags and the update dispatcher, and is handed on to every child
        /// panel and scene this class configures.
        /// </summary>
        private IUIContext mUiContext;

        #endregion

        #region properties

        /// <summary>
        /// Root panel of the prefab, created with no parent. CreateLogicInstances also assigns it
        /// to the base class's Panel, and every other element is registered as its child.
        /// </summary>
        public ILogicPanel MainMenuPanel { get; private set; }
        public ILogicButton CampaignButton { get; private set; }
        public ILogicButton CasualButton { get; private set; }
        public ILogicGameObject FriendsGroup { get; private set; }
        public ILogicSprite BackgroundColor { get; private set; }
        public ILogicSprite FriendsIcon { get; private set; }
        public ILogicLabel FriendsLabel { get; private set; }
        /// <summary>
        /// Host node under which BindLeagueProgression attaches the league progression child panel.
        /// </summary>
        public ILogicGameObject Anchor_LeagueProgression { get; private set; }
        public ILogicButton LeagueButton { get; private set; }
        public ILogicLabel CurrentMapLabel { get; private set; }
        public ILogicSimpleTexture MapTexture { get; private set; }
        public ILogicLabel NextMapLabel { get; private set; }
        /// <summary>
        /// Anchor_01 to Anchor_06 each host one star panel. OnAIEloChange fills them in this order,
        /// so lower-numbered anchors get the filled stars first.
        /// </summary>
        public ILogicGameObject Anchor_01 { get; private set; }
        public ILogicGameObject Anchor_02 { get; private set; }
        public ILogicGameObject Anchor_03 { get; private set; }
        public ILogicGameObject Anchor_04 { get; private set; }
        public ILogicGameObject Anchor_05 { get; private set; }
        public ILogicGameObject Anchor_06 { get; private set; }
        public ILogicButton PracticeButton { get; private set; }
        public ILogicGameObject ShopAchievementLockGroup { get; private set; }
        public ILogicLabel ShopLockLabel { get; private set; }
        public ILogicButton ShopButton { get; private set; }
        public ILogicSimpleTexture ShopTexture { get; private set; }
        public ILogicGameObject ShopNotificationGroup { get; private set; }
        public ILogicGameObject BadgesAchievementLockGroup { get; private set; }
        public ILogicLabel BadgesLockLabel { get; private set; }
        public ILogicButton BadgesButton { get; private set; }
        public ILogicSimpleTexture BadgesTexture { get; private set; }
        public ILogicGameObject BadgesNotificationGroup { get; private set; }
        public ILogicProgressbar BadgesProgress { get; private set; }
        public ILogicLabel BadgesProgressLabel { get; private set; }
        public ILogicGameObject DailyQuestAchievementLockGroup { get; private set; }
        public ILogicLabel DailyQuestLockLabel { get; private set; }
        public ILogicButton DailyQuestButton { get; private set; }
        public ILogicSimpleTexture DailyQuestTexture { get; private set; }
        public ILogicGameObject DailyQuestNotificationGroup { get; private set; }
        public ILogicProgressbar DailyQuestProgress { get; private set; }
        public ILogicLabel DailyQuestProgressLabel { get; private set; }
        public ILogicButton LoadoutButton { get; private set; }
        public ILogicGameObject LoadoutNotificationGroup { get; private set; }
        public ILogicGameObject MainQuestAchievementLockGroup { get; private set; }
        public ILogicLabel MainQuestLockLabel { get; private set; }
        public ILogicButton MainQuestButton { get; private set; }
        public ILogicSimpleTexture MainQuestTexture { get; private set; }
        public ILogicGameObject MainQuestNotificationGroup { get; private set; }
        public ILogicProgressbar MainQuestProgress { get; private set; }
        public ILogicLabel MainQuestProgressLabel { get; private set; }
        public ILogicLabel PlayerLevel { get; private set; }
        public ILogicSprite PlayerLevelBackground { get; private set; }
        public ILogicProgressbar PlayerExperience { get; private set; }
        public ILogicLabel PlayerName { get; private set; }
        public ILogicSimpleTexture Avatar { get; private set; }
        public ILogicButton PlayerProfileButton { get; private set; }
        /// <summary>
        /// Whole coupon area. BindCouponGroup hides it and skips the rest of the coupon setup when
        /// the config disables the coupon button.
        /// </summary>
        public ILogicGameObject CouponGroup { get; private set; }
        public ILogicGameObject CouponAchievementLockGroup { get; private set; }
        public ILogicLabel CouponLockLabel { get; private set; }
        public ILogicButton CouponButton { get; private set; }
        public ILogicSimpleTexture CouponTexture { get; private set; }
        public ILogicGameObject CouponNotificationGroup { get; private set; }
        public ILogicGameObject WhaleChallengeGroup { get; private set; }
        public ILogicButton WhaleChallengeButton { get; private set; }

        #endregion

        #region constructors

        /// <summary>
        /// The base class receives the prefab's resource path and the asset bundle. The elements
        /// are created at once, so every property is non-null before SetData binds to them.
        /// </summary>
        public MainMenuPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/MainMenuPanel", source)
        {
            CreateLogicInstances();
        }

        #endregion

        #region methods

        /// <summary>
        /// Wraps each named node of the prefab in a logic element of the matching kind (button,
        /// label, sprite, texture, progress bar or plain game object). The string is the node's
        /// path inside the prefab hierarchy. Each element is added both to LogicElementList and to
        /// the root panel's Children, with the root panel as its parent, even when the path nests
        /// it under another element.
        /// </summary>
        private void CreateLogicInstances()
        {
            // Starts a new list, so this method rebuilds the element set instead of appending to
            // an earlier one.
            LogicElementList = new List<ILogicElement>();
            MainMenuPanel = new LogicPanel(null, "/MainMenuPanel/MainMenuPanel");
            // Sets the base class's Panel to the root, so that base Show, Hide and Depth handling
            // act on this element.
            Panel = MainMenuPanel;
            CampaignButton = new LogicButton(MainMenuPanel, "/MainMenuPanel/BottomGroup/CampaignGroup/CampaignButtonGroup/CampaignButton");
            LogicElementList.Add(CampaignButton);
            MainMenuPanel.Children.Add(CampaignButton);
            CasualButton = new LogicButton(MainMenuPanel, "/MainMenuPanel/BottomGroup/CasualGroup/CasualButtonGroup/CasualButton");
            LogicElementList.Add(CasualButton);
            MainMenuPanel.Children.Add(CasualButton);
            FriendsGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/BottomGroup/CasualGroup/FriendsGroup");
            LogicElementList.Add(FriendsGroup);
            MainMenuPanel.Children.Add(FriendsGroup);
            BackgroundColor = new LogicSprite(MainMenuPanel, "/MainMenuPanel/BottomGroup/CasualGroup/FriendsGroup/BackgroundColor");
            LogicElementList.Add(BackgroundColor);
            MainMenuPanel.Children.Add(BackgroundColor);
            FriendsIcon = new LogicSprite(MainMenuPanel, "/MainMenuPanel/BottomGroup/CasualGroup/FriendsGroup/FriendsIcon");
            LogicElementList.Add(FriendsIcon);
            MainMenuPanel.Children.Add(FriendsIcon);
            FriendsLabel = new LogicLabel(MainMenuPanel, "/MainMenuPanel/BottomGroup/CasualGroup/FriendsGroup/FriendsLabel");
            LogicElementList.Add(FriendsLabel);
            MainMenuPanel.Children.Add(FriendsLabel);
            Anchor_LeagueProgression = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/BottomGroup/LeagueGroup/ScaleParent/Anchor_LeagueProgression");
            LogicElementList.Add(Anchor_LeagueProgression);
            MainMenuPanel.Children.Add(Anchor_LeagueProgression);
            LeagueButton = new LogicButton(MainMenuPanel, "/MainMenuPanel/BottomGroup/LeagueGroup/LeagueButtonGroup/LeagueButton");
            LogicElementList.Add(LeagueButton);
            MainMenuPanel.Children.Add(LeagueButton);
            CurrentMapLabel = new LogicLabel(MainMenuPanel, "/MainMenuPanel/BottomGroup/MapGroup/CurrentMapGroup/CurrentMapLabel");
            LogicElementList.Add(CurrentMapLabel);
            MainMenuPanel.Children.Add(CurrentMapLabel);
            MapTexture = new LogicSimpleTexture(MainMenuPanel, "/MainMenuPanel/BottomGroup/MapGroup/MapTexture");
            LogicElementList.Add(MapTexture);
            MainMenuPanel.Children.Add(MapTexture);
            NextMapLabel = new LogicLabel(MainMenuPanel, "/MainMenuPanel/BottomGroup/MapGroup/NextMapGroup/NextMapLabel");
            LogicElementList.Add(NextMapLabel);
            MainMenuPanel.Children.Add(NextMapLabel);
            // The six AI progression anchors sit under the practice group. They have no visuals of
            // their own and only serve as parents for the star panels.
            Anchor_01 = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/BottomGroup/PracticeGroup/AIGroup/AIProgressionGroup/Anchor_01");
            LogicElementList.Add(Anchor_01);
            MainMenuPanel.Children.Add(Anchor_01);
            Anchor_02 = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/BottomGroup/PracticeGroup/AIGroup/AIProgressionGroup/Anchor_02");
            LogicElementList.Add(Anchor_02);
            MainMenuPanel.Children.Add(Anchor_02);
            Anchor_03 = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/BottomGroup/PracticeGroup/AIGroup/AIProgressionGroup/Anchor_03");
            LogicElementList.Add(Anchor_03);
            MainMenuPanel.Children.Add(Anchor_03);
            Anchor_04 = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/BottomGroup/PracticeGroup/AIGroup/AIProgressionGroup/Anchor_04");
            LogicElementList.Add(Anchor_04);
            MainMenuPanel.Children.Add(Anchor_04);
            Anchor_05 = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/BottomGroup/PracticeGroup/AIGroup/AIProgressionGroup/Anchor_05");
            LogicElementList.Add(Anchor_05);
            MainMenuPanel.Children.Add(Anchor_05);
            Anchor_06 = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/BottomGroup/PracticeGroup/AIGroup/AIProgressionGroup/Anchor_06");
            LogicElementList.Add(Anchor_06);
            MainMenuPanel.Children.Add(Anchor_06);
            PracticeButton = new LogicButton(MainMenuPanel, "/MainMenuPanel/BottomGroup/PracticeGroup/PracticeButtonGroup/PracticeButton");
            LogicElementList.Add(PracticeButton);
            MainMenuPanel.Children.Add(PracticeButton);
            // Shop, badges, daily quest, main quest and coupon each follow one pattern: a lock
            // group with a lock label, a button with a texture, and a notification group. The
            // quest and badge groups also have a progress bar and a progress label.
            ShopAchievementLockGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/ShopGroup/ShopAchievementLockGroup");
            LogicElementList.Add(ShopAchievementLockGroup);
            MainMenuPanel.Children.Add(ShopAchievementLockGroup);
            ShopLockLabel = new LogicLabel(MainMenuPanel, "/MainMenuPanel/ShopGroup/ShopAchievementLockGroup/ShopLockLabel");
            LogicElementList.Add(ShopLockLabel);
            MainMenuPanel.Children.Add(ShopLockLabel);
            ShopButton = new LogicButton(MainMenuPanel, "/MainMenuPanel/ShopGroup/ShopButton");
            LogicElementList.Add(ShopButton);
            MainMenuPanel.Children.Add(ShopButton);
            ShopTexture = new LogicSimpleTexture(MainMenuPanel, "/MainMenuPanel/ShopGroup/ShopButton/ShopTexture");
            LogicElementList.Add(ShopTexture);
            MainMenuPanel.Children.Add(ShopTexture);
            ShopNotificationGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/ShopGroup/ShopNotificationGroup");
            LogicElementList.Add(ShopNotificationGroup);
            MainMenuPanel.Children.Add(ShopNotificationGroup);
            BadgesAchievementLockGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/TopGroup/BadgesGroup/BadgesAchievementLockGroup");
            LogicElementList.Add(BadgesAchievementLockGroup);
            MainMenuPanel.Children.Add(BadgesAchievementLockGroup);
            BadgesLockLabel = new LogicLabel(MainMenuPanel, "/MainMenuPanel/TopGroup/BadgesGroup/BadgesAchievementLockGroup/BadgesLockLabel");
            LogicElementList.Add(BadgesLockLabel);
            MainMenuPanel.Children.Add(BadgesLockLabel);
            BadgesButton = new LogicButton(MainMenuPanel, "/MainMenuPanel/TopGroup/BadgesGroup/BadgesButton");
            LogicElementList.Add(BadgesButton);
            MainMenuPanel.Children.Add(BadgesButton);
            BadgesTexture = new LogicSimpleTexture(MainMenuPanel, "/MainMenuPanel/TopGroup/BadgesGroup/BadgesButton/BadgesTexture");
            LogicElementList.Add(BadgesTexture);
            MainMenuPanel.Children.Add(BadgesTexture);
            BadgesNotificationGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/TopGroup/BadgesGroup/BadgesNotificationGroup");
            LogicElementList.Add(BadgesNotificationGroup);
            MainMenuPanel.Children.Add(BadgesNotificationGroup);
            BadgesProgress = new LogicProgressbar(MainMenuPanel, "/MainMenuPanel/TopGroup/BadgesGroup/BadgesProgress");
            LogicElementList.Add(BadgesProgress);
            MainMenuPanel.Children.Add(BadgesProgress);
            BadgesProgressLabel = new LogicLabel(MainMenuPanel, "/MainMenuPanel/TopGroup/BadgesGroup/BadgesProgress/BadgesProgressLabel");
            LogicElementList.Add(BadgesProgressLabel);
            MainMenuPanel.Children.Add(BadgesProgressLabel);
            DailyQuestAchievementLockGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/TopGroup/DailyQuestGroup/DailyQuestAchievementLockGroup");
            LogicElementList.Add(DailyQuestAchievementLockGroup);
            MainMenuPanel.Children.Add(DailyQuestAchievementLockGroup);
            DailyQuestLockLabel = new LogicLabel(MainMenuPanel, "/MainMenuPanel/TopGroup/DailyQuestGroup/DailyQuestAchievementLockGroup/DailyQuestLockLabel");
            LogicElementList.Add(DailyQuestLockLabel);
            MainMenuPanel.Children.Add(DailyQuestLockLabel);
            DailyQuestButton = new LogicButton(MainMenuPanel, "/MainMenuPanel/TopGroup/DailyQuestGroup/DailyQuestButton");
            LogicElementList.Add(DailyQuestButton);
            MainMenuPanel.Children.Add(DailyQuestButton);
            DailyQuestTexture = new LogicSimpleTexture(MainMenuPanel, "/MainMenuPanel/TopGroup/DailyQuestGroup/DailyQuestButton/DailyQuestTexture");
            LogicElementList.Add(DailyQuestTexture);
            MainMenuPanel.Children.Add(DailyQuestTexture);
            DailyQuestNotificationGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/TopGroup/DailyQuestGroup/DailyQuestNotificationGroup");
            LogicElementList.Add(DailyQuestNotificationGroup);
            MainMenuPanel.Children.Add(DailyQuestNotificationGroup);
            DailyQuestProgress = new LogicProgressbar(MainMenuPanel, "/MainMenuPanel/TopGroup/DailyQuestGroup/DailyQuestProgress");
            LogicElementList.Add(DailyQuestProgress);
            MainMenuPanel.Children.Add(DailyQuestProgress);
            DailyQuestProgressLabel = new LogicLabel(MainMenuPanel, "/MainMenuPanel/TopGroup/DailyQuestGroup/DailyQuestProgress/DailyQuestProgressLabel");
            LogicElementList.Add(DailyQuestProgressLabel);
            MainMenuPanel.Children.Add(DailyQuestProgressLabel);
            LoadoutButton = new LogicButton(MainMenuPanel, "/MainMenuPanel/TopGroup/LoadoutGroup/LoadoutButtonGroup/LoadoutButton");
            LogicElementList.Add(LoadoutButton);
            MainMenuPanel.Children.Add(LoadoutButton);
            LoadoutNotificationGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/TopGroup/LoadoutGroup/LoadoutNotificationGroup");
            LogicElementList.Add(LoadoutNotificationGroup);
            MainMenuPanel.Children.Add(LoadoutNotificationGroup);
            MainQuestAchievementLockGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/TopGroup/MainQuestGroup/MainQuestAchievementLockGroup");
            LogicElementList.Add(MainQuestAchievementLockGroup);
            MainMenuPanel.Children.Add(MainQuestAchievementLockGroup);
            MainQuestLockLabel = new LogicLabel(MainMenuPanel, "/MainMenuPanel/TopGroup/MainQuestGroup/MainQuestAchievementLockGroup/MainQuestLockLabel");
            LogicElementList.Add(MainQuestLockLabel);
            MainMenuPanel.Children.Add(MainQuestLockLabel);
            MainQuestButton = new LogicButton(MainMenuPanel, "/MainMenuPanel/TopGroup/MainQuestGroup/MainQuestButton");
            LogicElementList.Add(MainQuestButton);
            MainMenuPanel.Children.Add(MainQuestButton);
            MainQuestTexture = new LogicSimpleTexture(MainMenuPanel, "/MainMenuPanel/TopGroup/MainQuestGroup/MainQuestButton/MainQuestTexture");
            LogicElementList.Add(MainQuestTexture);
            MainMenuPanel.Children.Add(MainQuestTexture);
            MainQuestNotificationGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/TopGroup/MainQuestGroup/MainQuestNotificationGroup");
            LogicElementList.Add(MainQuestNotificationGroup);
            MainMenuPanel.Children.Add(MainQuestNotificationGroup);
            MainQuestProgress = new LogicProgressbar(MainMenuPanel, "/MainMenuPanel/TopGroup/MainQuestGroup/MainQuestProgress");
            LogicElementList.Add(MainQuestProgress);
            MainMenuPanel.Children.Add(MainQuestProgress);
            MainQuestProgressLabel = new LogicLabel(MainMenuPanel, "/MainMenuPanel/TopGroup/MainQuestGroup/MainQuestProgress/MainQuestProgressLabel");
            LogicElementList.Add(MainQuestProgressLabel);
            MainMenuPanel.Children.Add(MainQuestProgressLabel);
            PlayerLevel = new LogicLabel(MainMenuPanel, "/MainMenuPanel/TopGroup/PlayerProfileGroup/PlayerLevelGroup/PlayerLevel");
            LogicElementList.Add(PlayerLevel);
            MainMenuPanel.Children.Add(PlayerLevel);
            PlayerLevelBackground = new LogicSprite(MainMenuPanel, "/MainMenuPanel/TopGroup/PlayerProfileGroup/PlayerLevelGroup/PlayerLevelBackground");
            LogicElementList.Add(PlayerLevelBackground);
            MainMenuPanel.Children.Add(PlayerLevelBackground);
            PlayerExperience = new LogicProgressbar(MainMenuPanel, "/MainMenuPanel/TopGroup/PlayerProfileGroup/ProgressGroup/PlayerExperience");
            LogicElementList.Add(PlayerExperience);
            MainMenuPanel.Children.Add(PlayerExperience);
            PlayerName = new LogicLabel(MainMenuPanel, "/MainMenuPanel/TopGroup/PlayerProfileGroup/ProgressGroup/PlayerName");
            LogicElementList.Add(PlayerName);
            MainMenuPanel.Children.Add(PlayerName);
            Avatar = new LogicSimpleTexture(MainMenuPanel, "/MainMenuPanel/TopGroup/PlayerProfileGroup/ScaleGroup/Avatar");
            LogicElementList.Add(Avatar);
            MainMenuPanel.Children.Add(Avatar);
            PlayerProfileButton = new LogicButton(MainMenuPanel, "/MainMenuPanel/TopGroup/PlayerProfileGroup/ScaleGroup/PlayerProfileButton");
            LogicElementList.Add(PlayerProfileButton);
            MainMenuPanel.Children.Add(PlayerProfileButton);
            CouponGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/TopGroup/CouponGroup");
            LogicElementList.Add(CouponGroup);
            MainMenuPanel.Children.Add(CouponGroup);
            CouponAchievementLockGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/TopGroup/CouponGroup/CouponAchievementLockGroup");
            LogicElementList.Add(CouponAchievementLockGroup);
            MainMenuPanel.Children.Add(CouponAchievementLockGroup);
            CouponLockLabel = new LogicLabel(MainMenuPanel, "/MainMenuPanel/TopGroup/CouponGroup/CouponAchievementLockGroup/CouponLockLabel");
            LogicElementList.Add(CouponLockLabel);
            MainMenuPanel.Children.Add(CouponLockLabel);
            CouponButton = new LogicButton(MainMenuPanel, "/MainMenuPanel/TopGroup/CouponGroup/CouponButton");
            LogicElementList.Add(CouponButton);
            MainMenuPanel.Children.Add(CouponButton);
            CouponTexture = new LogicSimpleTexture(MainMenuPanel, "/MainMenuPanel/TopGroup/CouponGroup/CouponButton/CouponTexture");
            LogicElementList.Add(CouponTexture);
            MainMenuPanel.Children.Add(CouponTexture);
            CouponNotificationGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/TopGroup/CouponGroup/CouponNotificationGroup");
            LogicElementList.Add(CouponNotificationGroup);
            MainMenuPanel.Children.Add(CouponNotificationGroup);
            WhaleChallengeGroup = new LogicGameObject(MainMenuPanel, "/MainMenuPanel/WhaleChallengeGroup");
            LogicElementList.Add(WhaleChallengeGroup);
            MainMenuPanel.Children.Add(WhaleChallengeGroup);
            WhaleChallengeButton = new LogicButton(MainMenuPanel, "/MainMenuPanel/WhaleChallengeGroup/WhaleChallengeButton");
            LogicElementList.Add(WhaleChallengeButton);
            MainMenuPanel.Children.Add(WhaleChallengeButton);
        }

        /// <summary>
        /// No extra setup here. All binding work waits for SetData, because it needs the view model
        /// and the host callbacks.
        /// </summary>
        protected override void InitializeLogicClass(){}

        /// <summary>
        /// Stores the view model, the host callbacks and the UI context, then binds every group.
        /// The fields must be assigned before the Bind calls, because those methods read them
        /// directly. For example, BindLeagueProgression uses mAddPanelAdvanced, mAddPanel and
        /// mRemovePanel, and BindMapGroup uses mUiContext.
        /// </summary>
        public void SetData(IMainMenuViewModel mainMenuViewModel, Action openPlayerProfile,
            IMainGoalDisplayScene mainGoalDisplayScene, Action<Action> openDailyQuestOverview,
            IInventoryNotificationViewModel inventoryNotificationViewModel,
            Func<IFactionTrophiesScene> createFactionTrophiesScene,
            Func<IFactionTrophiesClaimScene> createFactionTrophiesClaimScene,
            Action<IUserInterfaceBase, IAnchorWrapper> addPanel,
            Action<IUserInterfaceBase> removePanel,
            Action<int> startChallenge,
            IBalanceViewModels balanceViewModels,
            IUIContext uiContext)
        {
            mUiContext = uiContext;
            mBalanceViewModels = balanceViewModels;
            mStartChallenge = startChallenge;
            // Forgets any scene references from before, so the next badges click opens a fresh
            // scene.
            mFactionTrophiesScene = null;
            mFactionTrophiesClaimScene = null;
            
            mInventoryNotificationViewModel = inventoryNotificationViewModel;
            mAddPanel = addPanel;
            mRemovePanel = removePanel;

            // Adapts the two-argument host callback. Given a child panel and a logic game object,
            // it passes the panel together with a wrapper around that object's underlying
            // GameObject, so the child is anchored there.
            mAddPanelAdvanced = (p, g) => addPanel(p, new DynamicAnchorWrapper(g.ConnectorComponent.GameObject));
            
            mOpenDailyQuestOverview = openDailyQuestOverview;
            mCreateFactionTrophiesScene = createFactionTrophiesScene;
            mCreateFactionTrophiesClaimScene = createFactionTrophiesClaimScene;
            mOpenPlayerProfile = openPlayerProfile;
            mMainGoalDisplayScene = mainGoalDisplayScene;
            mMainMenuViewModel = mainMenuViewModel;

            // Each Bind method registers on mBindings or sets values directly. BindCouponGroup may
            // return early without registering anything when the coupon button is disabled.
            BindCouponGroup();
            BindPlayerProfileGroup();
            BindMainQuestGroup();
            BindDailyQuestGroup();
            BindShopGroup();
            BindLoadoutGroup();
            BindCasualGroup();
            BindLeagueGroup();
            BindPracticeGroup();
            BindSurvivalModeGroup();
            BindAIGroup();
            BindBadgesGroup();
            BindMapGroup();
            BindFriendsGroup();
            BindWhaleGroup();
            BindLeagueProgression();

            // Runs once every group has registered its bindings and click handlers, so the
            // repository starts working with the complete set.
            mBindings.Initialize();
        }

        /// <summary>
        /// Sets up the coupon button: its click opens the coupon scene when the feature is unlocked
        /// and otherwise shows the achievement-required screen. The unlock state toggles the button
        /// and the lock overlay, and the lock label is filled in once.
        /// </summary>
        private void BindCouponGroup()
        {
            // When the config disables the button, the group is hidden and no view model is
            // created, so nothing is added to mMainMenuButtons for Dispose.
            if (mUiContext.Config.DisableCouponButton)
            {
                Element.Visible(CouponGroup)(false);
                return;
            }

            // The view model takes a requirement id, the action for an unlocked click and the
            // action for a locked click. The unlocked action passes an empty completion callback
            // to OpenCouponScene.
            IUnlockableMainMenuButtonViewModel couponButtonViewModel = mMainMenuViewModel.GetAchievementWorldMapButtonViewModel(1572890, () =>
                                                                                                                                                                 mMainMenuViewModel.OpenCouponScene(() => {}),
                                                                                                                                  mMainMenuViewModel.ShowAchievementRequiredScreen);
            
            SetUpMainMenuButton(CouponButton, null, null, couponButtonViewModel);
            // Whenever unlock changes, the button gets enabled to match and the lock group gets
            // the opposite state.
            mBindings.Bind(couponButtonViewModel.IsButtonUnlocked, unlocked => OnButtonUnlockChange(unlocked, CouponButton, CouponAchievementLockGroup));
            // The coupon notification marker is switched off once and is not bound to any live
            // value.
            mBindings.BindOnce(false, Element.Enabled(CouponNotificationGroup));
            SetLockGroupTitleFromUnlockAchievementRequirement(1572888, CouponLockLabel);
        }

        /// <summary>
        /// Creates the league progression child panel, attaches it at its anchor, and hands it the
        /// host's add and remove callbacks, the player view model, the visibility observable and
        /// the UI context.
        /// </summary>
        private void BindLeagueProgression()
        {
            mLeagueProgressionPanelLogic = new LeagueProgressionPanelLogic(null);
            mAddPanelAdvanced(mLeagueProgressionPanelLogic, Anchor_LeagueProgression);
            // Depth 1 sets the child panel's draw order within its own hierarchy.
            mLeagueProgressionPanelLogic.Panel.Depth = 1;
            // Sharing mIsVisible lets the child follow this panel's Show and Hide calls without
            // separate wiring.
            mLeagueProgressionPanelLogic.SetData(mAddPanel, mRemovePanel, mMainMenuViewModel.PlayerViewModel, mIsVisible, mUiContext);
        }
        
        /// <summary>
        /// The whale challenge button's unlocked click starts the challenge through mStartChallenge
        /// with a fixed id. No unlock binding is registered, so the button is not disabled here
        /// when locked, and a click then shows the achievement-required screen.
        /// </summary>
        private void BindWhaleGroup()
        {
            SetUpMainMenuButton(WhaleChallengeButton, null, null, mMainMenuViewModel.GetSavePointWorldMapButtonViewModel(1572882, () => mStartChallenge(1245190), mMainMenuViewModel.ShowAchievementRequiredScreen));
        }

        /// <summary>
        /// Binds the avatar, name, experience bar and level label to the player's data, and routes
        /// profile button clicks to the host's openPlayerProfile callback.
        /// </summary>
        private void BindPlayerProfileGroup()
        {
            // The avatar texture is only set when the image path is non-empty, so an empty or null
            // path keeps the previous texture.
            mBindings.ConditionalBind(mMainMenuViewModel.MasterimageViewModel.MasterImagePath, Image.Texture(Avatar), path => !String.IsNullOrEmpty(path));
            mBindings.Bind(mMainMenuViewModel.PlayerViewModel.DisplayName, Element.Text(PlayerName));
            // The bar tracks Experience divided by ExperienceRequired, clamped to 0..1. For
            // example, 150 of 600 gives 0.25, and a requirement of 0 shows a full bar (see
            // GetRelativeProgress).
            mBindings.MultiBind(mMainMenuViewModel.AccountMetaDataViewModel.Experience, mMainMenuViewModel.AccountMetaDataViewModel.ExperienceRequired, ProgressBar.Value(PlayerExperience), GetRelativeProgress);
            // Number.ToString turns the integer level into the label text.
            mBindings.Bind(mMainMenuViewModel.AccountMetaDataViewModel.Level, Element.Text(PlayerLevel), Number.ToString);
            mBindings.Click(PlayerProfileButton, mOpenPlayerProfile);
        }

        /// <summary>
        /// Wires the main quest button to show the main goal scene. It binds the lock overlay,
        /// progress bar, progress text and notification marker to the main goal view model, and
        /// passes that view model to the display scene.
        /// </summary>
        private void BindMainQuestGroup()
        {
            IMainGoalDisplayViewModel mainGoalViewModel = mMainMenuViewModel.MainGoalDisplayViewModel;
            IUnlockableMainMenuButtonViewModel buttonViewModel = mMainMenuViewModel.GetSavePointWorldMapButtonViewModel(1572883,
                                                                                                                        mMainGoalDisplayScene.Show,
                                                                                                                        mMainMenuViewModel.ShowAchievementRequiredScreen);
            SetUpMainMenuButton(MainQuestButton, null, null, buttonViewModel);
            // Passes no button, so OnButtonUnlockChange only toggles the lock group. The button's
            // enabled state comes from the three-way MultiBind further down. The extra action
            // refreshes the lock label on every unlock change.
            mBindings.Bind(buttonViewModel.IsButtonUnlocked, u => OnButtonUnlockChange(u, null, MainQuestAchievementLockGroup, b => SetLockGroupTitleFromUnlockAchievementRequirement(1572883, MainQuestLockLabel)));
            // Rebinds whenever the active achievement is replaced. OnActiveMainGoalChanged
            // registers its bindings on the repository it is given, not on mBindings.
            mBindings.BindHierarchical(mainGoalViewModel.ActiveAchievementViewModelObservable, OnActiveMainGoalChanged);
            mBindings.Bind(mainGoalViewModel.Progress, ProgressBar.Value(MainQuestProgress));
            // The label shows the progress string wrapped in the active text, or the inactive text
            // when there is no active main goal (see SetProgressString).
            mBindings.MultiBind(mainGoalViewModel.ProgressString, mainGoalViewModel.HasActiveMainGoal, Element.Text(MainQuestProgressLabel), SetProgressString);
            // The display scene must have its data before the next binding reads its
            // MainGoalTitlePanel.
            mMainGoalDisplayScene.SetData(mainGoalViewModel, mUiContext);
            // The button is clickable only when the title panel is not animating, a main goal is
            // active and the feature is unlocked. If any one of these is false, it is disabled.
            mBindings.MultiBind(mMainGoalDisplayScene.MainGoalTitlePanel.IsShowHideAnimating, mainGoalViewModel.HasActiveMainGoal, buttonViewModel.IsButtonUnlocked, 
                                    Element.Enabled(MainQuestButton), (isAnimating, hasActive, isUnlocked) => !isAnimating && hasActive && isUnlocked);
            // The texture shows in full saturation only when a goal is active and the feature is
            // unlocked. It does not depend on the animation state.
            mBindings.MultiBind(mainGoalViewModel.HasActiveMainGoal, buttonViewModel.IsButtonUnlocked, Image.SaturationToBool(MainQuestTexture), (hasActive, isUnlocked) => hasActive && isUnlocked);
        }

        /// <summary>
        /// Sets up the daily quest button. Its unlocked click runs OnDailyQuestButtonClicked. The
        /// button also gets a lock overlay, a notification marker, and a progress bar and label
        /// counting completed quests against the controller's slot count.
        /// </summary>
        private void BindDailyQuestGroup()
        {
            IUnlockableMainMenuButtonViewModel buttonVieModel = mMainMenuViewModel.GetAchievementWorldMapButtonViewModel(1572889,
                                                                                                                         OnDailyQuestButtonClicked,
                                                                                                                         mMainMenuViewModel.ShowAchievementRequiredScreen);
            SetUpMainMenuButton(DailyQuestButton, null, null, buttonVieModel);
            // The unlock state is read before the unlock binding is registered, so
            // OnDailyQuestUnlockChange can tell a later unlock from one that was already in place.
            mIsDailyQuestsButtonUnlocked = buttonVieModel.IsButtonUnlocked.Value;            
            // On each unlock change, the button and lock group are toggled and then
            // OnDailyQuestUnlockChange runs with the new value.
            mBindings.Bind(buttonVieModel.IsButtonUnlocked, u => OnButtonUnlockChange(u, DailyQuestButton, DailyQuestAchievementLockGroup, OnDailyQuestUnlockChange));
            // The marker shows when at least one daily quest is completed or a special
            // notification is pending. For example, 0 completed with no special notification hides
            // it.
            mBindings.MultiBind(mMainMenuViewModel.DailyQuestOverviewViewModel.CompletedDailyQuests, mMainMenuViewModel.DailyQuestOverviewViewModel.SpecialNotification,
                                    Element.Enabled(DailyQuestNotificationGroup), (cq, sn) => cq > 0 || sn);

            SetLockGroupTitleFromUnlockAchievementRequirement(1572889, DailyQuestLockLabel);
            // SlotCount is read again on every change of the completed count, not captured once.
            // For example, 2 completed of 3 slots gives about 0.67, and 0 slots gives a full bar.
            mBindings.Bind(mMainMenuViewModel.DailyQuestOverviewViewModel.CompletedDailyQuests, ProgressBar.Value(DailyQuestProgress),
                count => GetRelativeProgress(count, mMainMenuViewModel.DailyQuestOverviewViewModel.DailyQuestController.SlotCount));
            mBindings.Bind(mMainMenuViewModel.DailyQuestOverviewViewModel.CompletedDailyQuests, Element.Text(DailyQuestProgressLabel),
                count => CreateDailyQuestsProgressText(count, mMainMenuViewModel.DailyQuestOverviewViewModel.DailyQuestController.SlotCount));
        }

        /// <summary>
        /// The shop button's unlocked click calls ShowShopUI. Its notification marker is forced off
        /// once, and its lock overlay follows the unlock state.
        /// </summary>
        private void BindShopGroup()
        {
            IUnlockableMainMenuButtonViewModel buttonViewModel = mMainMenuViewModel.GetSavePointWorldMapButtonViewModel(1572865,
                                                                                                                        mMainMenuViewModel.ShowShopUI,
                                                                                                                        mMainMenuViewModel.ShowAchievementRequiredScreen);
            SetUpMainMenuButton(ShopButton, null, null, buttonViewModel);
            mBindings.BindOnce(false, Element.Enabled(ShopNotificationGroup));
            mBindings.Bind(buttonViewModel.IsButtonUnlocked, u => OnButtonUnlockChange(u, ShopButton, ShopAchievementLockGroup));
            SetLockGroupTitleFromUnlockAchievementRequirement(1572865, ShopLockLabel);
        }

        /// <summary>
        /// The loadout marker follows whether the inventory has changes. The button's unlocked
        /// click opens the loadout screen with MatchType.Invalid. No unlock binding is registered,
        /// so the button stays enabled while locked and a click shows the achievement-required
        /// screen.
        /// </summary>
        private void BindLoadoutGroup()
        {
            mBindings.Bind(mInventoryNotificationViewModel.HasInventoryChanges, Element.Enabled(LoadoutNotificationGroup));
            SetUpMainMenuButton(LoadoutButton, null, null,
                                mMainMenuViewModel.GetSavePointWorldMapButtonViewModel(1572886,
                                                                                       () => mMainMenuViewModel.OpenLoadoutScreen(ServerClientCommons.Interfaces.Metagameplay.MatchType.Invalid),
                                                                                       mMainMenuViewModel.ShowAchievementRequiredScreen));
        }

        /// <summary>
        /// The casual button's unlocked click opens the casual launcher. Passing a null lock group
        /// means only the button's enabled state follows unlock.
        /// </summary>
        private void BindCasualGroup()
        {
            IUnlockableMainMenuButtonViewModel buttonViewModel = mMainMenuViewModel.GetAchievementWorldMapButtonViewModel(1572887,
                                                                                                                          mMainMenuViewModel.ShowCasualLauncher,
                                                                                                                          mMainMenuViewModel.ShowAchievementRequiredScreen);
            SetUpMainMenuButton(CasualButton, null, null, buttonViewModel);
            mBindings.Bind(buttonViewModel.IsButtonUnlocked, u => OnButtonUnlockChange(u, CasualButton, null));
        }


        /// <summary>
        /// The league button works like the casual button: it opens the league launcher, and unlock
        /// only enables or disables the button.
        /// </summary>
        private void BindLeagueGroup()
        {
            IUnlockableMainMenuButtonViewModel buttonViewModel = mMainMenuViewModel.GetAchievementWorldMapButtonViewModel(1572868,
                                                                                                                          mMainMenuViewModel.ShowLeagueLauncher,
                                                                                                                          mMainMenuViewModel.ShowAchievementRequiredScreen);
            SetUpMainMenuButton(LeagueButton, null, null, buttonViewModel);
            mBindings.Bind(buttonViewModel.IsButtonUnlocked, u => OnButtonUnlockChange(u, LeagueButton, null));
        }

        /// <summary>
        /// The practice button's unlocked click starts an AI match. No unlock binding is
        /// registered, so locking only changes what a click does.
        /// </summary>
        private void BindPracticeGroup()
        {
            SetUpMainMenuButton(PracticeButton, null, null, 
                                mMainMenuViewModel.GetSavePointWorldMapButtonViewModel(1572866,
                                                                                       mMainMenuViewModel.StartAiMatch,
                                                                                       mMainMenuViewModel.ShowAchievementRequiredScreen));
        }

        /// <summary>
        /// The CampaignButton element is wired to the survival mode launcher. As elsewhere, a
        /// locked click shows the achievement-required screen.
        /// </summary>
        private void BindSurvivalModeGroup()
        {
            SetUpMainMenuButton(CampaignButton, null, null,
                                mMainMenuViewModel.GetSavePointWorldMapButtonViewModel(1572884,
                                                                                       mMainMenuViewModel.ShowSurvivalModeLauncher,
                                                                                       mMainMenuViewModel.ShowAchievementRequiredScreen));
        }

        /// <summary>
        /// Each change of the AI Elo points rebuilds the star display through OnAIEloChange.
        /// </summary>
        private void BindAIGroup()
        {
            mBindings.Bind(mMainMenuViewModel.AccountMetaDataViewModel.AiEloPoints, OnAIEloChange);
        }

        /// <summary>
        /// Sets up the badges button to open a faction trophy scene. It binds the
        /// completed-over-total progress bar and label, the lock overlay and the
        /// unclaimed-achievement marker.
        /// </summary>
        private void BindBadgesGroup()
        {
            IUnlockableMainMenuButtonViewModel buttonViewModel = mMainMenuViewModel.GetSavePointWorldMapButtonViewModel(1572888,
                                                                                                                        FactionTrophiesButtonClicked,
                                                                                                                        mMainMenuViewModel.ShowAchievementRequiredScreen);
            SetUpMainMenuButton(BadgesButton, null, null, buttonViewModel);
            // A second click binding on the same button asks the commentator to speak a line
            // through SpeakOnFirst.
            mBindings.Click(BadgesButton, () => MetaCommentatorFactory.Instance.SpeakOnFirst("Sound/Commentator/Commentator_FirstOpenFactionTrophies_0000"));
            // Completed over total achievements, clamped to 0..1. For example, 12 of 40 gives 0.3.
            mBindings.MultiBind(mMainMenuViewModel.AchievementListViewModel.AchievementsCompleted,
                            mMainMenuViewModel.AchievementListViewModel.AchievementsTotal, ProgressBar.Value(BadgesProgress), GetRelativeProgress);
            mBindings.MultiBind(mMainMenuViewModel.AchievementListViewModel.AchievementsCompleted,
                            mMainMenuViewModel.AchievementListViewModel.AchievementsTotal, Element.Text(BadgesProgressLabel), CreateBadgeProgressText);
            mBindings.Bind(buttonViewModel.IsButtonUnlocked, u => OnButtonUnlockChange(u, BadgesButton, BadgesAchievementLockGroup));
            mBindings.Bind(mMainMenuViewModel.AchievementListViewModel.HasUnclaimedAchievements, Element.Enabled(BadgesNotificationGroup));
            // This group's lock label uses the save-point lookup, while coupon, daily quest and
            // shop use the achievement lookup.
            SetLockGroupTitleFromUnlockSavePointRequirement(1572888, BadgesLockLabel);
        }

        /// <summary>
        /// Fills the current and next map immediately, then starts the repeating countdown task.
        /// UpdateCurrentMapLabelAndTexture schedules its own follow-up for the moment the next map
        /// begins.
        /// </summary>
        private void BindMapGroup()
        {
            UpdateCurrentMapLabelAndTexture();
            UpdateNextMapLabel();

            // Reuses an existing task instead of creating a second one when SetData runs again.
            if (mUpdateNextMapLabelTask == null) mUpdateNextMapLabelTask = new RepeatedTask(1, UpdateNextMapLabel);
            mUiContext.UpdateDispatcher.Schedule(mUpdateNextMapLabelTask);           
        }

        /// <summary>
        /// Calls JustUnlocked only when the button was locked at bind time and the new value is
        /// unlocked. A button that was already unlocked at bind time never triggers it.
        /// </summary>
        private void OnDailyQuestUnlockChange(bool unlocked)
        {
            if(!mIsDailyQuestsButtonUnlocked && unlocked) mMainMenuViewModel.DailyQuestOverviewViewModel.JustUnlocked();
        }

        /// <summary>
        /// Marks the panel visible before base.Show, so observers of mIsVisible, such as the league
        /// progression panel, update together with it.
        /// </summary>
        public override void Show()
        {
            mIsVisible.Value = true;
            base.Show();
            // Sets the loadout marker directly from the current value on every show, as well as
            // through its binding.
            LoadoutNotificationGroup.IsEnabled = mInventoryNotificationViewModel.HasInventoryChanges.Value;
        }

        /// <summary>
        /// Marks the panel invisible and closes any open trophy scene before hiding itself. Each
        /// scene's hide callback then clears its field.
        /// </summary>
        public override void Hide()
        {
            mIsVisible.Value = false;

            if (mFactionTrophiesClaimScene != null)
                mFactionTrophiesClaimScene.Hide();

            if (mFactionTrophiesScene != null)
                mFactionTrophiesScene.Hide();

            base.Hide();
        }

        /// <summary>
        /// Chooses a scene by the current unclaimed state. With unclaimed achievements it opens the
        /// claim scene, otherwise the overview scene. In each case it does nothing if that scene is
        /// already open.
        /// </summary>
        private void FactionTrophiesButtonClicked()
        {
            bool hasUnclaimedAchievements = mMainMenuViewModel.AchievementListViewModel.HasUnclaimedAchievements.Value;

            if (hasUnclaimedAchievements)
            {
                if (mFactionTrophiesClaimScene != null)
                    return;

                ShowFactionTrophiesClaimScene();
            }
            else
            {
                if (mFactionTrophiesScene != null)
                    return;

                ShowFactionTrophiesOverviewScene();
            }
        }

        /// <summary>
        /// The factory creates a new claim scene on each call. The scene gets the trophy overview
        /// and achievement list view models, plus a callback that opens the overview scene from
        /// inside it.
        /// </summary>
        private void ShowFactionTrophiesClaimScene()
        {
            mFactionTrophiesClaimScene = mCreateFactionTrophiesClaimScene();
            mFactionTrophiesClaimScene.SetData(mMainMenuViewModel.FactionTrophyOverviewViewModel,
                                               mMainMenuViewModel.AchievementListViewModel,
                                               ShowFactionTrophiesOverviewScene,
                                               mUiContext);
            // Registers a hide callback that clears the field, which re-enables
            // FactionTrophiesButtonClicked for the next click.
            mFactionTrophiesClaimScene.HideAndExecute(() => mFactionTrophiesClaimScene = null);
            // Asks the scene to dispose itself when hidden, so every opening uses a new instance
            // from the factory.
            mFactionTrophiesClaimScene.DisposeOnHide();
            // Show comes last, after data, the hide callback and the dispose flag are set up.
            mFactionTrophiesClaimScene.Show();
        }

        /// <summary>
        /// Same life cycle as the claim scene: create, set data, clear the field on hide, dispose
        /// on hide, then show.
        /// </summary>
        private void ShowFactionTrophiesOverviewScene()
        {
            mFactionTrophiesScene = mCreateFactionTrophiesScene();
            mFactionTrophiesScene.SetData(mMainMenuViewModel.AchievementListViewModel, mUiContext);
            mFactionTrophiesScene.HideAndExecute(() => mFactionTrophiesScene = null);
            mFactionTrophiesScene.DisposeOnHide();
            mFactionTrophiesScene.Show();
        }

        /// <summary>
        /// Rebinds the friends widgets whenever the friends list view model itself is replaced.
        /// </summary>
        private void BindFriendsGroup()
        {
            mBindings.BindHierarchical(mMainMenuViewModel.ObservableFriendsListViewModel, OnFriendsListChanged);
        }

        /// <summary>
        /// Turns the Elo value into an AI difficulty level and rebuilds the six star panels from
        /// it.
        /// </summary>
        private void OnAIEloChange(int aiElo)
        {
            // A null level ends the method, so the stars from the last successful call stay in
            // place.
            AIDifficultyLevel aiDifficultyLevel = AILevelSelector.Instance.GetAILevel(aiElo);

            if (aiDifficultyLevel == null)
            {
                return;
            }

            // One above the root panel's depth, so the star panels are drawn above the main menu.
            int depth = MainMenuPanel.Depth + 1;
            int aiProgressStarCount = aiDifficultyLevel.AILevel;

            ILogicGameObject[] starObjects = new[] {Anchor_01, Anchor_02, Anchor_03, Anchor_04, Anchor_05, Anchor_06};
            // The first AILevel anchors get a filled star and the rest get an empty one. For
            // example, AILevel 2 fills anchors 01 and 02 and leaves 03 to 06 empty. Each call
            // replaces the previous star panels with six new ones.
            foreach(ProgressStarPanelLogic oldPanel in mProgressStarPanels)
            {
                // Detaches each previous star panel through the host callback before the list is
                // cleared.
                mRemovePanel(oldPanel);
            }
            mProgressStarPanels.Clear();
            foreach(ILogicGameObject logicGameObject in starObjects)
            {
                // New panels are created without an asset bundle and attached at each anchor in
                // array order.
                ProgressStarPanelLogic progressStarPanelLogic = new ProgressStarPanelLogic(null);
                mAddPanelAdvanced(progressStarPanelLogic, logicGameObject);
                mProgressStarPanels.Add(progressStarPanelLogic);
                progressStarPanelLogic.Panel.Depth = depth;
                // aiProgressStarCount counts down once per anchor, so the first flag is true while
                // stars remain. The second flag is always false.
                progressStarPanelLogic.SetData(aiProgressStarCount > 0, false, mUiContext);
                aiProgressStarCount--;
            }
        }

        /// <summary>
        /// Shows the current map's icon and upper-cased translated name, then schedules itself to
        /// run again after the next map's start time.
        /// </summary>
        private void UpdateCurrentMapLabelAndTexture()
        {
            Image.Texture(MapTexture)(mMainMenuViewModel.LeagueViewModel.CurrentMap.Icon);
            Element.Text(CurrentMapLabel)(LocalizationManagment.LocalizationManager.Instance.TranslateText(mMainMenuViewModel.LeagueViewModel.CurrentMap.Name).ToUpper());
            // Drops any earlier pending transition task, so repeated calls leave only one
            // scheduled.
            DisposeNextMapTransitionTask();
            // Seconds from now until the next map starts, plus one. For example, a start 90.5
            // seconds away gives a delay of 91.5, so the refresh runs one second after the start
            // time.
            double delay = (mMainMenuViewModel.LeagueViewModel.NextMapStartTime - DateTime.UtcNow).TotalSeconds;
            delay += 1;
            mNextMapTransitionTask = new DelayTask((float)delay, UpdateCurrentMapLabelAndTexture);
            mUiContext.UpdateDispatcher.Schedule(mNextMapTransitionTask);
        }

        /// <summary>
        /// Rewrites the next-map label with the next map's name and a countdown. Without a current
        /// season, the same label key gets empty arguments.
        /// </summary>
        private void UpdateNextMapLabel()
        {
            if (mMainMenuViewModel.LeagueViewModel.CurrentSeason != null)
            {
                TimeSpan nextMapStartTime = mMainMenuViewModel.LeagueViewModel.NextMapStartTime - DateTime.UtcNow;
                // Only the Minutes and Seconds parts of the TimeSpan are shown, with two digits
                // each, so hours are dropped. For example, 1h 05m 09s is shown as 05:09.
                string timeString = String.Format("{0:00}:{1:00}", nextMapStartTime.Minutes, nextMapStartTime.Seconds);
                string nextMapString = LocalizationManagment.LocalizationManager.Instance.TranslateText(mMainMenuViewModel.LeagueViewModel.NextMap.Name).ToUpper();
                Element.Text(NextMapLabel)(LocalizationManagment.LocalizationManager.Instance.TranslateText("MapGroup_NextMapLabel", nextMapString, timeString));
            }
            else
            {
                Element.Text(NextMapLabel)(LocalizationManagment.LocalizationManager.Instance.TranslateText("MapGroup_NextMapLabel", "", ""));
            }
        }

        /// <summary>
        /// Fills the localized progress template with the completed count and slot count.
        /// </summary>
        private string CreateDailyQuestsProgressText(int current, int total)
        {
            return LocalizationManagment.LocalizationManager.Instance.TranslateText("DailyQuestGroup_ProgressText", current, total);
        }

        /// <summary>
        /// Starts processing the daily quest controller's updates, logging any error, and opens the
        /// overview right away without waiting for that result.
        /// </summary>
        private void OnDailyQuestButtonClicked()
        {
            mMainMenuViewModel.DailyQuestOverviewViewModel.DailyQuestController.ProcessUpdates().OnError(p =>
                                                                                                             {
                                                                                                                 Logger.Error("MainMenuPanelLogic.OnDailyQuestButtonClicked(): {0}",
                                                                                                                              p.Error);
                                                                                                             });
            DisplayDailyQuestScene();
        }

        /// <summary>
        /// Tells the view model the overview was opened, then asks the host to open it with an
        /// empty completion callback.
        /// </summary>
        private void DisplayDailyQuestScene()
        {
            mMainMenuViewModel.DailyQuestOverviewViewModel.OverviewOpened();
            mOpenDailyQuestOverview(() => {});
        }

        /// <summary>
        /// Shared unlock handler. The button is enabled when unlocked and the lock group when
        /// locked, and a null argument skips that element. For example, unlocked true enables the
        /// button, disables the lock group, then runs additionalAction(true).
        /// </summary>
        private void OnButtonUnlockChange(bool unlocked, ILogicButton button, ILogicGameObject lockGroup, Action<bool> additionalAction = null)
        {
            if (button != null) Element.Enabled(button)(unlocked);
            if (lockGroup != null) Element.Enabled(lockGroup)(!unlocked);
            if (additionalAction != null) additionalAction(unlocked);
        }

        private string CreateBadgeProgressText(int current, int total)
        {
            return LocalizationManagment.LocalizationManager.Instance.TranslateText("BadgeGroup_ProgressText", current, total);
        }

        /// <summary>
        /// Called for each new active achievement with a repository for bindings tied to that
        /// value. With no active achievement, the progress bar and notification marker are switched
        /// off.
        /// </summary>
        private void OnActiveMainGoalChanged(IAchievementViewModel activeMetaAchievement, BindingRepository bindings)
        {
            // Hide progress bar if there are no quests
            bool hasQuests = activeMetaAchievement != null;
            bindings.BindOnce(hasQuests, Element.Enabled(MainQuestProgress));
            if (hasQuests)
            {
                // The marker shows when the goal is complete but not yet claimed (see
                // OnMainQuestCompletionChange).
                bindings.MultiBind(activeMetaAchievement.IsComplete, activeMetaAchievement.IsClaimed,
                    Element.Enabled(MainQuestNotificationGroup), OnMainQuestCompletionChange);
            }
            else
            {
                bindings.BindOnce(false, Element.Enabled(MainQuestNotificationGroup));
            }
        }

        /// <summary>
        /// True only for complete and unclaimed. For example, complete true with claimed true gives
        /// false.
        /// </summary>
        private bool OnMainQuestCompletionChange(bool complete, bool claimed)
        {
            return complete && !claimed;
        }

        /// <summary>
        /// The active template gets the progress text, while the inactive template ignores it.
        /// </summary>
        private string SetProgressString(string text, bool active)
        {
            if (active)
                return LocalizationManagment.LocalizationManager.Instance.TranslateText("MainGoalProgress_Active", text);
            return LocalizationManagment.LocalizationManager.Instance.TranslateText("MainGoalProgress_Inactive");
        }

        /// <summary>
        /// Returns 1 when the maximum is zero or negative, which avoids dividing by zero. Otherwise
        /// it returns the ratio clamped to 0..1. For example, 3 of 5 gives 0.6, 7 of 5 gives 1, and
        /// -2 of 5 gives 0.
        /// </summary>
        private static float GetRelativeProgress(int currentValue, int maximumValue)
        {
            if (maximumValue <= 0)
                return 1;
            return Mathf.Clamp01((float)currentValue / maximumValue);
        }

        /// <summary>
        /// Looks up the achievement that unlocks the feature and writes the lock prefix with its
        /// translated title. When no presentation data is found, it falls back to the generic
        /// missing-achievement title.
        /// </summary>
        private void SetLockGroupTitleFromUnlockAchievementRequirement(int featureUnlockRequirementID, ILogicLabel lockLabel)
        {
            AchievementPresentationData achievementPresentationData = mMainMenuViewModel.GetAchievementPresentationDataForUnlockAchievementRequirement(featureUnlockRequirementID);
            lockLabel.Text = achievementPresentationData != null ? 
                                LocalizationManagment.LocalizationManager.Instance.TranslateText("AchievementLock_Prefix", LocalizationManagment.LocalizationManager.Instance.TranslateText(achievementPresentationData.Title)) :
                                LocalizationManagment.LocalizationManager.Instance.TranslateText("AchievementMissingDialog_Title");
        }

        /// <summary>
        /// Same text rules as the achievement variant, but it looks up the requirement through the
        /// save-point lookup.
        /// </summary>
        private void SetLockGroupTitleFromUnlockSavePointRequirement(int featureUnlockRequirementID, ILogicLabel lockLabel)
        {
            AchievementPresentationData achievementPresentationData = mMainMenuViewModel.GetAchievementPresentationDataForUnlockSavePointRequirement(featureUnlockRequirementID);
            if (achievementPresentationData != null)
                lockLabel.Text = LocalizationManagment.LocalizationManager.Instance.TranslateText("AchievementLock_Prefix", LocalizationManagment.LocalizationManager.Instance.TranslateText(achievementPresentationData.Title));
            else
                lockLabel.Text = LocalizationManagment.LocalizationManager.Instance.TranslateText("AchievementMissingDialog_Title");
        }

        /// <summary>
        /// With a list, the label and visibility follow the challengeable friend count, and the
        /// group shows only when the count is above 0. Without a list, the label shows the text for
        /// 0 and the group is hidden.
        /// </summary>
        private void OnFriendsListChanged(IFriendsListViewModel friendsList, BindingRepository bindings)
        {
            bool hasFriends = friendsList != null;
            if (hasFriends)
            {
                bindings.Bind(friendsList.ChallengableFriendCount, Element.Text(FriendsLabel), CreateFriendsCountString);
                bindings.Bind(friendsList.ChallengableFriendCount, Element.Visible(FriendsGroup), i => i > 0);
            }
            else
            {
                bindings.BindOnce(0, Element.Text(FriendsLabel), CreateFriendsCountString);
                bindings.BindOnce(false, Element.Visible(FriendsGroup));
            }
        }

        /// <summary>
        /// Fills the localized friends template with the count.
        /// </summary>
        private string CreateFriendsCountString(int count)
        {
            return LocalizationManagment.LocalizationManager.Instance.TranslateText("FriendsGroup_CountText", count);
        }

        /// <summary>
        /// Records the view model for disposal and routes the button's clicks to UnlockableOnClick,
        /// which decides between the unlocked and locked action. Every caller here passes null
        /// group and label, so the visibility bindings are skipped.
        /// </summary>
        private void SetUpMainMenuButton(ILogicButton button, ILogicGameObject buttonGroup, ILogicLabel buttonLabel, IUnlockableMainMenuButtonViewModel unlockButtonViewModel)
        {
            mMainMenuButtons.Add(unlockButtonViewModel);
            if (buttonGroup != null) mBindings.Bind(unlockButtonViewModel.IsButtonVisible, Element.Visible(buttonGroup));
            if (buttonLabel != null) mBindings.Bind(unlockButtonViewModel.IsButtonVisible, Element.Visible(buttonLabel));
            mBindings.Click(button, unlockButtonViewModel.UnlockableOnClick);
        }

        /// <summary>
        /// Unschedules the task before disposing it, so the dispatcher no longer holds a disposed
        /// task. Clearing the field lets BindMapGroup create a new one later.
        /// </summary>
        private void DisposeUpdateNextMapLabelTask()
        {
            if (mUpdateNextMapLabelTask != null)
            {
                mUiContext.UpdateDispatcher.Unschedule(mUpdateNextMapLabelTask);
                mUpdateNextMapLabelTask.Dispose();
                mUpdateNextMapLabelTask = null;
            }
        }

        /// <summary>
        /// The one-shot transition task is aborted rather than disposed. The field is cleared so
        /// UpdateCurrentMapLabelAndTexture knows nothing is pending.
        /// </summary>
        private void DisposeNextMapTransitionTask()
        {
            if (mNextMapTransitionTask != null)
            {
                mUiContext.UpdateDispatcher.Unschedule(mNextMapTransitionTask);
                mNextMapTransitionTask.Abort();
                mNextMapTransitionTask = null;
            }
        }

        /// <summary>
        /// Stops the timed tasks first, then disposes the button view models and the bindings, and
        /// only then the main menu view model those bindings read from, before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            DisposeUpdateNextMapLabelTask();
            DisposeNextMapTransitionTask();
            DisposeUpdateGeneratorLabelTask();
            // Disposes each view model collected by SetUpMainMenuButton.
            mMainMenuButtons.Apply(a => a.Dispose());
            mBindings.Dispose();
            mMainMenuViewModel.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Same unschedule, dispose and clear steps as the other repeating task.
        /// </summary>
        private void DisposeUpdateGeneratorLabelTask()
        {
            if (mUpdateGeneratorLabelTask != null)
            {
                mUiContext.UpdateDispatcher.Unschedule(mUpdateGeneratorLabelTask);
                mUpdateGeneratorLabelTask.Dispose();
                mUpdateGeneratorLabelTask = null;
            }
        }

        #endregion
    }
}
