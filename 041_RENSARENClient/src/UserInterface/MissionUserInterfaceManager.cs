/*
 * Owns the user interface of a running mission: the combat interface and notification scene,
 * tutorial windows, shell activation windows and the mission end screen manager. The constructor
 * subscribes to tutorial system events and OpenSkillActivationMessage messages, which open
 * tutorial windows and shell activation windows. The mission end screen manager is built on
 * request. Each of these is kept in a shared list until it closes or the manager is disposed.
 * Dispose unsubscribes from both sources, disposes every tracked element and then the combat
 * interface and notification scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.CombatUI;
using RENSAREN.Client.Interfaces.UserInterface.ExtensionComponents.Logic;
using RENSAREN.Client.Interfaces.UserInterface.MissionEndScreen;
using RENSAREN.Client.Interfaces.UserInterface.PlayerStatusMessageScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UserInterface.MissionEndScreen;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Gameworld.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.ServerClientCommons.Metagameplay;

namespace RENSAREN.Client.UserInterface
{
    public class MissionUserInterfaceManager : Interfaces.UserInterface.IMissionUserInterfaceManager
    {
        private readonly Interfaces.UserInterface.IUserInterfaceElementFactory mUiFactory;
        private readonly UiConfiguration mUiConfig;
        private readonly ITutorialSystem mTutorialSystem;
        private readonly IReactiveTutorialSystem mReactiveTutorialSystem;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly IMissionUserInterfaceContext mUserInterfaceContext;
        /// <summary>
        /// Windows that are open and managers still alive. Windows remove themselves through their
        /// close callbacks, while the mission end screen manager stays until Dispose.
        /// </summary>
        private readonly List<IDisposable> mUserInterfaceElements = new List<IDisposable>();

        /// <summary>
        /// Set during Dispose so close callbacks skip removing from mUserInterfaceElements while it
        /// is being enumerated, which would make the foreach throw.
        /// </summary>
        private bool mIsDisposing;
        private IPlayerStatusMessageScene mNotificationCenter;

        public MissionUserInterfaceManager(Interfaces.UserInterface.IUserInterfaceElementFactory uiFactory,
            UiConfiguration uiConfig,
            ITutorialSystem tutorialSystem,
            IReactiveTutorialSystem reactiveTutorialSystem,
            IUpdateDispatcher updateDispatcher,
            IMissionUserInterfaceContext userInterfaceContext)
        {
            mUiFactory = uiFactory;
            mUiConfig = uiConfig;
            mTutorialSystem = tutorialSystem;
            mReactiveTutorialSystem = reactiveTutorialSystem;
            mUpdateDispatcher = updateDispatcher;
            mUserInterfaceContext = userInterfaceContext;

            // Both subscriptions are undone in Dispose; without that the manager would keep
            // receiving tutorials and activation messages after the mission interface is gone.
            mTutorialSystem.PresentTutorial += OnPresentTutorial;
            MissionInstance.Messaging.Register<OpenSkillActivationMessage>(OnOpenSkillActivationMessage);
        }

        public ICombatUI CombatUserInterface { get; set; }

        private void OnOpenSkillActivationMessage(OpenSkillActivationMessage activationMessage)
        {
            // Only aether-shell skills open a window; the view model carries just the skill's
            // static data.
            if (activationMessage.Skill.IsAetherShell())
                ShowShellCreateActivationInterface(new ShellContentViewModel(null, null, activationMessage.Skill.StaticData, null, null, null, null));
        }

        private void OnPresentTutorial(TutorialPresentationData tutorial, Action closeCallback)
        {
            // The close action is built before the window exists. Combined with closeCallback, it
            // runs the caller's callback first and then removes the window.
            IUserInterfaceScene tutorialWindow = null;

            // Captures tutorialWindow by reference, so it removes the window assigned below even
            // though the variable is still null when the lambda is created.
            Action disposeWindowAction = () =>
            {
                if (mIsDisposing)
                    return;
                mUserInterfaceElements.Remove(tutorialWindow);
            };

            // The window is tracked in mUserInterfaceElements so Dispose also closes tutorial windows.
            tutorialWindow = mUiFactory.CreateCombatTutorialWindow(new TutorialDialogViewModel(tutorial, closeCallback + disposeWindowAction));
            mUserInterfaceElements.Add(tutorialWindow);
            tutorialWindow.Show();
        }

        public void CreateCombatUserInterface(IScene scene, ICombatUserInterfaceData data)
        {
            // The result is cast to ICombatUI, so the factory must return an object of that type.
            CombatUserInterface = (ICombatUI)mUiFactory.CreateCombatUserInterface(scene, data, mReactiveTutorialSystem, this);
            // The notification scene is built from the mission context's friends list, account
            // system and player view model factory.
            mNotificationCenter = mUiFactory.CreateNotificationScene(new NotificationCenterViewModel(mUserInterfaceContext.FriendsList, mUserInterfaceContext.AccountSystem, mUserInterfaceContext.OtherPlayerViewModelFactory));
        }

        public IMissionEndScreenManager CreateMissionEndScreenManager(Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicRoot logicRoot, Func<ulong,bool> matchesPlayer, MatchStatisticsManager matchStatisticsProvider, IMetaGameplayCommunicationAdapter metaGameplayCommunication, IStaticData staticData, IClientPlayerInfoCollection playerInfos, MatchType matchType, IMetaGameplayInstance metaGameplayInstance, ulong? triggerIdForDebriefing, IMissionEndTransitionController missionEndTransitionController, IServiceFactory serviceFactory)
        {
            // When the end screen state manager invokes this callback, a LeaveMissionMessage is
            // sent over mission messaging.
            var missionEndScreenStateManager = new MissionEndScreenStateManager(() =>
                MissionInstance.Messaging.SendMessage(new LeaveMissionMessage()));

            var badges = new BadgeRewardProvider(matchStatisticsProvider, staticData.GameplayData.MatchRewardBadges);

            // Reuses the reward sequence if it is already a list and otherwise copies it once with
            // ToList.
            var matchRewards = staticData.GameplayData.MatchRewards as IList<MatchRewardData> ?? staticData.GameplayData.MatchRewards.ToList();
            var rewardProcessors =
                new MissionRewardProcessorFactory(staticData.StaticMetagameplayData.CurrentLeague,
                   new MatchRewardCollection(matchRewards), badges);

            var errorView = new ErrorView(mUiFactory.LogicRoot);

            var missionEndScreenManager = new MissionEndScreenManager(logicRoot,matchesPlayer,matchStatisticsProvider,
                metaGameplayCommunication, playerInfos, staticData, matchType, missionEndScreenStateManager,
                rewardProcessors,
                metaGameplayInstance, mUpdateDispatcher, mUiConfig, badges, mReactiveTutorialSystem, errorView, mUserInterfaceContext.FriendsList, triggerIdForDebriefing,missionEndTransitionController, serviceFactory);

            // Tracked so Dispose disposes it; nothing in this class removes it earlier.
            mUserInterfaceElements.Add(missionEndScreenManager);
            return missionEndScreenManager;
        }

        private void ShowShellCreateActivationInterface(IShellContentViewModel shell)
        {
            // The close callback receives the window itself and removes it from tracking unless
            // Dispose is in progress.
            var window = mUiFactory.CreateShellActivationInterface(shell, mUpdateDispatcher, v => {
                if (mIsDisposing)
                    return;
                mUserInterfaceElements.Remove(v);
            });
            mUserInterfaceElements.Add(window);
            window.Show();
        }

        /// <summary>
        /// Fields are nulled after disposal, so a second call, including the one at the end of
        /// Dispose, does nothing.
        /// </summary>
        public void DisposeCombatUserInterface()
        {
            if (CombatUserInterface != null)
            {
                CombatUserInterface.Dispose();
                CombatUserInterface = null;
            }
            if (mNotificationCenter != null)
            {
                mNotificationCenter.Dispose();
                mNotificationCenter = null;
            }
        }

        public void Dispose()
        {
            MissionInstance.Messaging.Unregister<OpenSkillActivationMessage>(OnOpenSkillActivationMessage);
            mTutorialSystem.PresentTutorial -= OnPresentTutorial;

            // Set before the loop so that windows closing as they are disposed do not change the
            // list during enumeration.
            mIsDisposing = true;
            foreach (var userInterfaceElement in mUserInterfaceElements.Where(u => u != null))
                userInterfaceElement.Dispose();

            // The combat interface and notification scene are not in the tracked list, so they are
            // disposed separately here.
            DisposeCombatUserInterface();
        }
    }
}
