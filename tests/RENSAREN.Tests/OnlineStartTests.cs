/*
 * Drives the client's online path with real client classes: the XML socket connect, the login
 * through to the main menu over a temporary copy of the shipped data folder, the level-up and
 * mission-end screens, reconnects, HTTP requests, push tokens and configuration merging.
 * Collaborators are DispatchProxy-based Fake<T> objects that record every call and keep each event
 * handler added to them, so a test raises an event by invoking the stored handler.
 * RunOnShippedData copies the data, points UNITY_STANDIN_DATA at the copy, initializes
 * ClientRuntimePlatform, loads the configuration, runs the check, then restores the variable and
 * deletes the copy. PlayerLoop.Run and WaitOnMainLoop pump frames until an asynchronous result
 * arrives. The HTTP tests answer from a loopback listener on a separate thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors;
using Dalvevio.DataMining.Interfaces.Achievements;
using Dalvevio.Unity.NGUI.DataBinding;
using JalroRix.Networking.XmlSocket;
using RENSAREN.Client;
using RENSAREN.Client.APlayIntegration;
using RENSAREN.Client.APlayIntegration.Adapter;
using RENSAREN.Client.ClientConnectionState;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayIntegration;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.PushNotifications;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Client.UserInterface;
using RENSAREN.ServerClientCommons;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;
using RENSAREN.Core.Compability.Time;
using RENSAREN.Core.Compability.Timing;
using TormeTo.Networking.LowLevel;
using UnityEngine;
using Xunit;
using BaseConfiguration = RENSAREN.Client.Interfaces.Configuration.BaseConfiguration;
using DailyQuestUpdate = RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes.ProcessDailyQuestUpdateFeedback;
using MessageResponse = RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageResponse;
using MatchType = RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MatchType;
using MetaGameplayData = RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MetaGameplayData;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Tests
{
    /// <summary>
    /// The online client from the start to the main menu: the connector of the configured http
    /// address, GameClientNonUnity built as GameClientUnityLauncher.StartClientLoading builds it
    /// (in debug mode, with its console), the shipped static data from the game server's
    /// welcome to the main menu and a match's end, the reconnect states, the UniWeb requests and the
    /// mission end.
    /// </summary>
    [Collection("Engine")]
    public class OnlineStartTests
    {
        // Records the calls on an interface and keeps the handlers added to its events.
        public class Fake<T> : DispatchProxy
        {
            /// <summary>
            /// Every member invoked on Obj is appended here by name, in call order, including
            /// property getters such as "get_X" and event adders such as "add_X"; tests search or
            /// count this list.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Holds the most recent handler added to each event, keyed by the event name without
            /// its "add_" prefix; a second subscription to the same event replaces the first, and
            /// removals leave the entry in place.
            /// </summary>
            public readonly Dictionary<string, Delegate> Events = new Dictionary<string, Delegate>();
            /// <summary>
            /// Chooses each call's return value from the member name and arguments; by default
            /// every call answers null, which Invoke turns into a default value for value-type
            /// returns.
            /// </summary>
            public Func<string, object[], object> Handle = (name, args) => null;

            /// <summary>
            /// DispatchProxy.Create returns an object typed as T whose runtime class is
            /// Fake&lt;T&gt;; the double cast through object recovers the fake so its Calls, Events
            /// and Handle can be reached.
            /// </summary>
            public static Fake<T> New() { return (Fake<T>)(object)DispatchProxy.Create<T, Fake<T>>(); }
            /// <summary>
            /// The same instance seen as T, handed to the code under test, while the test keeps the
            /// Fake&lt;T&gt; reference.
            /// </summary>
            public T Obj => (T)(object)this;

            /// <summary>
            /// Every call on Obj lands here: it records the call, stores event handlers, then asks
            /// Handle for the answer.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args)
            {
                Calls.Add(method.Name);
                // The key is the adder name minus its four-character prefix, so "add_OnConnected"
                // is stored as "OnConnected".
                if (method.Name.StartsWith("add_")) Events[method.Name.Substring(4)] = (Delegate)args[0];
                object result = Handle(method.Name, args);
                // A proxy cannot hand back null for a value-type return, so an unanswered bool
                // becomes false and an unanswered int becomes 0; void is excluded because
                // Activator cannot instantiate it.
                if (result == null && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                    return Activator.CreateInstance(method.ReturnType);
                return result;
            }
        }

        // The launcher's part as coroutine service; the stand-in engine runs its coroutines.
        public class Coroutines : MonoBehaviour, RENSAREN.UnityCommons.Interfaces.ICoroutineService, IPushwooshBridgeGetter
        {
            /// <summary>
            /// Answering null means any code that asks the launcher for a push bridge gets none.
            /// </summary>
            public IPushwooshBridge GetPushwooshBridge() { return null; }
        }

        /// <summary>
        /// A time provider frozen at one instant until a test moves it; Now and UtcNow read the
        /// same field, so advancing Time moves both by the same amount.
        /// </summary>
        private sealed class Clock : ATimeProvider
        {
            /// <summary>
            /// Only the distance by which tests advance this value matters, not the instant itself.
            /// </summary>
            public DateTime Time = new DateTime(2030, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            public override DateTime Now { get { return Time; } }
            public override DateTime UtcNow { get { return Time; } }
        }

        [Fact]
        public void TheConfiguredHttpAddressConnectsOverTcp()
        {
            // Port 0 lets the operating system choose a free port, which is then read back from
            // LocalEndpoint to build the address.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var handler = Fake<IConnectionEventHandler>.New();
                // The client is given an http-style address aimed at the listener; start() opens
                // the TCP connection that AcceptTcpClient below picks up.
                new XmlSocketConnection("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port, handler.Obj).start();
                using (TcpClient accepted = listener.AcceptTcpClient())
                {
                    // The four bytes the client writes first are read and compared below.
                    var hello = new byte[4];
                    // The timeout makes a client that never writes fail the test with an
                    // IOException after 5 seconds instead of blocking it.
                    accepted.GetStream().ReadTimeout = 5000;
                    // Read may return fewer bytes than asked, so the loop accumulates until all
                    // four have arrived.
                    int read = 0;
                    while (read < 4) read += accepted.GetStream().Read(hello, read, 4 - read);
                    // The expected greeting is the ASCII letters XML followed by a NUL byte.
                    Assert.Equal("XML\0", Encoding.ASCII.GetString(hello));
                }
                // Checked only after the connection was accepted and read, so the handler has had
                // its connect callback by then.
                Assert.Contains("onConnect", handler.Calls);
            }
            finally
            {
                // Stopping in finally frees the port even when an assertion above throws.
                listener.Stop();
            }
        }

        [Fact]
        public void ShippedStaticDataCarriesANewAccountFromTheLogInToTheMainMenu()
        {
            // The identity edit leaves the shipped configuration as it is.
            RunOnShippedData(c => c, (config, host) =>
            {
                // The shipped rate-dialog trigger list is empty; here the achievement that ends the
                // tutorial is one.
                var staticData = ShippedStaticData();
                // This is the achievement's service id; the trigger list below wants the static
                // achievement's own Id, so the next line maps one to the other.
                long endTutorial = RENSAREN.ServerClientCommons.Metagameplay.GameDataAchievementUtility.GetEndTutorialStartRotationAchievementId(staticData);
                // Single throws unless exactly one static achievement carries that service id.
                ulong trigger = staticData.StaticMetagameplayData.Achievements.Single(a => a.ServiceId == endTutorial).Id;
                staticData.StaticMetagameplayData.RateDialogueTriggerAchievements.Add(
                    new RENSAREN.ServerClientCommons.Interfaces.Metagameplay.RateDialogueTriggerAchievementData { Id = trigger });
                // An OK status lets the daily quest update preload succeed.
                var (ui, displayName, achieved, sent, menu) = LogInToTheMainMenu(config, host, staticData, MessageResponse.StatusCodes.OK);

                // LogInToTheMainMenu captured this from the account system's SetDisplayName call.
                Assert.Equal("Player", displayName);
                // The main-menu step builds the menu: its notification scene comes from the UI
                // factory just before the menu's panels, which stop on their missing art.
                Assert.Contains("CreateNotificationScene", ui.Calls);
                // The main quest's lock label (MainMenuPanelLogic.BindMainQuestGroup), past the panels'
                // missing art, from the menu's view model over the static data.
                Assert.Equal("Tutorial", menu.GetAchievementPresentationDataForUnlockAchievementRequirement(1572883).Title);

                // The service reports that achievement reached (and seen): it is checked against the
                // rate dialog's triggers (MetaUserinterfaceController.CheckRateTheGameDialogue), and
                // the game server is told it triggered the dialog.
                Assert.DoesNotContain(sent, m => m.Message.Contains("MarkRateDialogueAchievementAsTriggered"));
                // achieved is the callback captured from SubscribeForAchievementChanges; the
                // achievement is complete and flagged "Seen", with the end-tutorial type the
                // trigger was built from.
                achieved(new Achievement { Flags = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new[] { "Seen" }), IsComplete = true, AchievementType = endTutorial });
                // The message is found by substring in the texts the fake server recorded from
                // SendMessage.
                Assert.Contains(sent, m => m.Message.Contains("MarkRateDialogueAchievementAsTriggered"));
            });
        }

        [Fact]
        public void ShippedStaticDataCarriesANewAndALevelledAccountIntoTheMainMenu()
        {
            RunOnShippedData(c => c, (config, host) =>
            {
                // Static data is loaded once and shared by both iterations of the loop below.
                var staticData = ShippedStaticData();
                // The menu's level-up step for a new account and for a levelled one with a level-up
                // due: the level-up scene (from the UI factory) gets its view model, its close shows the menu.
                foreach (var (level, experience) in new[] { (0, 0), (2, 100) })
                {
                    // Each iteration gets a fresh account, server, adapter and fakes, so the two
                    // cases share nothing but the static data.
                    var account = NewAccount();
                    account.AccountMetaGameplay.Level = level;
                    // The chained assignment sets Experience and ExperienceRequired to the same
                    // value: 0 and 0 for the new account, 100 and 100 for the levelled one.
                    account.AccountMetaGameplay.Experience = account.AccountMetaGameplay.ExperienceRequired = experience;
                    var server = Fake<IMetaGameplayCommunicationObject>.New();
                    var containment = new APlayContainment(new GameClientCommunicationAdapter());
                    // The time provider and the credentials are passed as null; this step reads
                    // neither.
                    containment.MetaGameplayCommunicationAdapter.Init(server.Obj, account, null, null);
                    IMetaGameplayInstance meta = new MetaGameplayInstanceFactory(Fake<RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop.IItemShopController>.New().Obj,
                            Fake<IAchievementService>.New().Obj, staticData, containment.MetaGameplayCommunicationAdapter, containment.GameClientCommunicationAdapter, new UpdateDispatcher())
                        .InstantiateMetaGameplay(account, Fake<RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression.IAchievementServiceAdapter>.New().Obj,
                            Fake<RENSAREN.Client.Interfaces.Metagameplay.Shop.IBuyFlowController>.New().Obj, config.CatalogueGameName, Guid.Empty, null);
                    var scene = Fake<RENSAREN.Client.Interfaces.UserInterface.LevelUpScene.ILevelUpScene>.New();
                    RENSAREN.Client.Interfaces.ViewModels.MetaUI.ILevelUpSceneViewModel levelUp = null;
                    // The scene's SetData hands over the level-up view model, which is captured;
                    // if SetData is never called, levelUp stays null.
                    scene.Handle = (name, args) => name == "SetData" ? Call(() => levelUp = (RENSAREN.Client.Interfaces.ViewModels.MetaUI.ILevelUpSceneViewModel)args[0]) : null;
                    var scenes = Fake<RENSAREN.Client.Interfaces.Metagameplay.IMetagameplayUserinterfaceFactory>.New();
                    // Only CreateLevelUpScene returns something; every other call on the factory
                    // answers null.
                    scenes.Handle = (name, args) => name == "CreateLevelUpScene" ? scene.Obj : null;
                    var metaUi = Fake<RENSAREN.Client.Interfaces.Metagameplay.IMetaUserinterfaceController>.New();
                    // The continuation is empty; the assertions below are made once Execute has
                    // returned.
                    new RENSAREN.Client.Transitioning.MainMenu.HandleLevelUpStep().Execute(new RENSAREN.Client.Transitioning.EnterMainMenuTransitionContext(staticData, meta,
                        Fake<IMetaGameplayViewmodelFactory>.New().Obj, scenes.Obj, null, containment.MetaGameplayCommunicationAdapter, null, metaUi.Obj, null, true,
                        Fake<RENSAREN.Client.Interfaces.Metagameplay.Shop.IBuyFlowController>.New().Obj, config, null, null, null), () => { });
                    // For level 0 no level-up scene gets a view model; for level 2 one does.
                    Assert.Equal(level == 0, levelUp == null);
                    // Invoking the close callback does what the scene's close would do.
                    if (levelUp != null) levelUp.OnCloseCallback(scene.Obj);

                    // Traced: level 0 stays 0; level 2 with experience equal to its requirement
                    // becomes 3 once the level-up is closed.
                    Assert.Equal(level == 0 ? 0 : level + 1, meta.AccountMetaDataController.Level);
                    // metaUi is new in each iteration, so the full main menu must be shown in both
                    // cases, with or without a level-up.
                    Assert.Contains("ShowMainMenuFull", metaUi.Calls);
                }
            });
        }

        [Fact]
        public void AMatchAgainstTheAiGivesOnlyTheSecondCoreAnAetherBonusAndLaysTheShippedTilePrefab()
        {
            RunOnShippedData(c => c, (config, host) =>
            {
                // The server starts a match against the AI, read over the static data. The shipped
                // data holds no cores or skins, so the gameworld stops before the build's steps: their
                // readers are called as the steps call them.
                var staticData = ShippedStaticData();
                // Only the received match start is needed; the tuple's other two values are
                // discarded.
                var (received, _, _) = OnlineMatchTests.AcceptMatchStart(staticData);

                // GameworldController.SpawnCores: of the two cores only the second player's gets the
                // mission's aether bonus (whose amount the shipped data leaves out).
                var modifiers = new List<IEnumerable<RENSAREN.ServerClientCommons.Interfaces.Matchmaking.IAgentSpawnModifier>>();
                // The handler ignores the member name: each call on the trigger factory records
                // its fourth argument as one core's spawn modifiers.
                var triggers = Fake<RENSAREN.ServerClientCommons.Interfaces.Trigger.ITriggerFactory>.New();
                triggers.Handle = (name, args) => Call(() => modifiers.Add((IEnumerable<RENSAREN.ServerClientCommons.Interfaces.Matchmaking.IAgentSpawnModifier>)args[3]));
                // Count() enumerates the triggers, so the factory is called once per core; two
                // cores give two entries in modifiers.
                Assert.Equal(2, received.MatchSpecificData.GetCoreTriggers(triggers.Obj).Count());
                // The first core's modifier list is empty.
                Assert.Empty(modifiers[0]);
                // Single throws unless the second core has exactly one modifier, which must be the
                // aether addition.
                Assert.IsType<RENSAREN.ServerClientCommons.Gameworld.AetherAdditionSpawnModifier>(modifiers[1].Single());

                // InitVisualizationsBuildStep.CreateScene lays the tiles from the mission's tile prefab.
                new RENSAREN.Client.Visualization.Tiles.VisualTileFactory(staticData.PresentationData.Mission.TilePrefab, new RENSAREN.Client.Visualization.Picker.PrefabFactory("Tiles"),
                    Fake<RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map.IMapRepresentation>.New().Obj).Create(new RENSAREN.Core.Compatibility.Math.IntVector2D(0, 0));
                // A path starting with "/" is searched from the scene root, and an instantiated
                // copy takes its prefab's name plus "(Clone)".
                Assert.NotNull(UnityEngine.GameObject.Find("/Tiles/Tile(Clone)"));
            });
        }

        [Fact]
        public void APreloadThatFailsBeforeTheLastOneSucceedsStillEntersTheMainMenu()
        {
            RunOnShippedData(c => c, (config, host) =>
            {
                // The daily quest update fails in the server's answer; the news preload succeeds
                // frames later, the last of the main menu's preloads, and the menu is still built.
                var (ui, _, _, _, _) = LogInToTheMainMenu(config, host, ShippedStaticData(), MessageResponse.StatusCodes.Error);

                // The notification scene comes from the main menu's first step, so its creation
                // shows that the menu was entered after the failed preload.
                Assert.Contains("CreateNotificationScene", ui.Calls);
            });
        }

        [Fact]
        public void TheMainMenuQueuesPreloadEndsWithTheErrorOfAPreloadThatFailedBeforeTheLastSucceeded()
        {
            // Two steps' preloads joined as MetaUserinterfaceController.StartMainMenuEntering joins
            // its queue's: the first fails, then the last succeeds.
            var queue = new RENSAREN.Client.Transitioning.TransitionStepQueue<RENSAREN.Client.Transitioning.EnterMainMenuTransitionContext>(
                new RENSAREN.Client.Instrumentations.Instrumentation());
            // Both promises start unset, so the test decides the order in which they finish.
            var preloads = new[] { new Promise<Nothing>(false), new Promise<Nothing>(false) };
            // foreach gives each iteration its own preload variable, so each step's lambda returns
            // its own promise.
            foreach (var preload in preloads)
            {
                var step = Fake<RENSAREN.Client.Interfaces.Transitioning.ITransitionStep<RENSAREN.Client.Transitioning.EnterMainMenuTransitionContext>>.New();
                // Each step answers Preload with its own promise and answers everything else with
                // null.
                step.Handle = (name, args) => name == "Preload" ? preload : null;
                queue.Add(step.Obj);
            }
            var ends = new List<string>();
            // Both a success and an error continuation are registered; ends records which of them
            // ran.
            queue.Preload(null).Then(p => ends.Add("Then")).OnError(p => ends.Add("OnError"));

            // The first preload fails before the second finishes.
            preloads[0].Set(new InvalidOperationException("The news info file is missing."));
            preloads[1].Set(new Nothing());

            // Exactly one entry: the joined preload ends in error, and its success continuation
            // never runs, even though the last preload succeeded.
            Assert.Equal(new[] { "OnError" }, ends);
        }

        /// <summary>
        /// Builds MetaController as GameClientNonUnity does over the given static data, welcomes a
        /// new account from the game server, answers the daily quest update the main menu's preload
        /// asks for with the given status, and runs frames until the main menu's first step has asked
        /// the UI factory for its notification scene. Returns the UI factory, the display name the
        /// account got, the achievement service's change callback, the messages sent to the game
        /// server and the main menu's view model (MetaUserinterfaceController's, from PrepareMainMenu).
        /// </summary>
        private static (Fake<RENSAREN.Client.Interfaces.UserInterface.IUserInterfaceElementFactory> Ui, string DisplayName, Action<Achievement> Achieved,
            List<(string Message, ulong Id)> Sent, RENSAREN.Client.Interfaces.ViewModels.MetaUI.IMainMenuViewModel Menu) LogInToTheMainMenu(
            BaseConfiguration config, Coroutines host, RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData.IStaticData staticData,
            MessageResponse.StatusCodes dailyQuestStatus)
        {
            // The menu music is the one piece of art before the main menu's own panels.
            Dalvevio.Unity.ResourceLoading.UnityResources.AddLoader(new OnlineMatchTests.MenuMusic());
            // As GameClientUnityLauncher.LoadLocalization and the GameClientNonUnity constructor do.
            Dalvevio.Unity.LocalizationManagment.LocalizationData localization = null;
            // Load resolves asynchronously; its continuation stores the localization data.
            ClientRuntimePlatform.Instance.LocalizationLoader.Load().Then(p => localization = p.Value);
            // Frames are pumped, with a 5 ms sleep each time the condition is checked and 500 as
            // the limit, until the localization has arrived.
            PlayerLoop.Run(500, () => { Thread.Sleep(5); return localization != null; });
            // If loading never finished, localization is still null and this line throws
            // NullReferenceException.
            Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.LoadData(localization.Translations, localization.Language);
            // The containment's meta-gameplay adapter is shared by MetaController, the instance
            // factory and the server Init below, so the server's events reach the same objects the
            // menu uses.
            var containment = new APlayContainment(new GameClientCommunicationAdapter());
            var adapter = containment.MetaGameplayCommunicationAdapter;
            // One dispatcher is given to both the instance factory and the UiContext.
            var dispatcher = new UpdateDispatcher();
            var roots = new UserInterfaceRootHolder();
            var errorView = new ErrorView(roots.LogicRoot);
            var ui = Fake<RENSAREN.Client.Interfaces.UserInterface.IUserInterfaceElementFactory>.New();
            var account = Fake<IAccountSystemCommunication>.New();
            string displayName = null;
            // Every account-system call goes through here; only SetDisplayName is captured.
            account.Handle = (name, args) =>
            {
                if (name == "SetDisplayName") displayName = (string)args[0];
                // Any account request whose return type is a promise gets one that is never set,
                // so it stays pending; other members answer null or a default value.
                return Unanswered<IAccountSystemCommunication>(name);
            };
            var connected = new Promise<ISession>();
            var chat = Fake<IChatAndFriendsService>.New();
            // Every chat call returns the same connected promise, which is set only after the
            // server's welcome.
            chat.Handle = (name, args) => connected;
            var fetched = new Promise<IEnumerable<Achievement>>();
            var achievements = Fake<IAchievementService>.New();
            Action<Achievement> achieved = null;
            // GetAchievementsForAccount returns a promise set further down;
            // SubscribeForAchievementChanges stores its third argument as the change callback
            // handed back to the caller.
            achievements.Handle = (name, args) => name == "GetAchievementsForAccount" ? fetched
                : name == "SubscribeForAchievementChanges" ? Call(() => achieved = (Action<Achievement>)args[2]) : null;
            var instrumentation = new RENSAREN.Client.Instrumentations.Instrumentation();
            // account.Obj is passed in two constructor positions, so one fake answers both roles.
            IMetaController meta = MetaController.Create(Fake<IClientConnectionStateDispatcher>.New().Obj,
                Fake<RENSAREN.Client.Interfaces.UserInterface.LoginAndRegistrationScene.ILoginAndRegistrationScene>.New().Obj, containment,
                Fake<RENSAREN.Client.Interfaces.Mission.IMissionController>.New().Obj, account.Obj, chat.Obj, account.Obj, host, roots.LogicRoot, dispatcher, config,
                new RENSAREN.Client.GamingPlatform.DefaultDataProvider(), Services(config),
                new RENSAREN.Client.Tutorial.TutorialSystem(new RENSAREN.Client.Tutorial.PlayerPreferencesTutorialStorage(), staticData.PresentationData.AllTutorials),
                new LoadingScreenManager(Fake<RENSAREN.Client.Interfaces.UserInterface.LoadingSceneInit.ILoadingSceneInit>.New().Obj, ui.Obj, instrumentation),
                errorView, staticData, ClientRuntimePlatform.Instance.StreamingAssetLoader, ui.Obj,
                new MetaGameplayInstanceFactory(Fake<RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop.IItemShopController>.New().Obj, achievements.Obj,
                    staticData, adapter, containment.GameClientCommunicationAdapter, dispatcher),
                new RENSAREN.ServerClientCommons.Metagameplay.Leagues.LeagueSeasonCalculator(), new Dalvevio.Unity.Multithreading.SynchronisationContextExecutor(),
                new RENSAREN.Client.Metagameplay.MasterImage.MasterImageRemoteLookupUtility(account.Obj, staticData.StaticMetagameplayData.MasterImages, adapter),
                Fake<RENSAREN.Client.Interfaces.Metagameplay.HardCurrency.IInAppPurchaseServiceProvider>.New().Obj, achievements.Obj, ClientRuntimePlatform.Instance,
                Fake<IApplicationPauseRegistry>.New().Obj, Fake<IApplicationFocusRegistry>.New().Obj,
                new RENSAREN.Client.Commands.UnityClientCommandContextFactory(containment), instrumentation,
                new UiContext(dispatcher, config.UI, errorView, new UserInputHistory()));

            // The game server welcomes a new account; then the chat server and the achievement
            // service (which knows the achievement that ends the tutorial) answer.
            var server = Fake<IMetaGameplayCommunicationObject>.New();
            // Each message sent to the game server is recorded with its id, so a response can
            // later be matched to its request.
            var sent = new List<(string Message, ulong Id)>();
            // SendMessage is recorded; reading AccountHash yields a fresh GUID string on each
            // read; every other call answers null or a default value.
            server.Handle = (name, args) => name == "SendMessage" ? Call(() => sent.Add(((string)args[0], (ulong)args[1])))
                : name == "get_AccountHash" ? Guid.NewGuid().ToString() : null;
            // Initializing the adapter with the server and a new account is the game server's
            // welcome that starts the login path.
            adapter.Init(server.Obj, NewAccount(), new Dalvevio.Core.Compatibility.TimeProvider(), new UserCredentials("entity"));
            // The chat connection completes with a null session.
            connected.Set(new RENSAREN.Client.UserInterface.ViewModels.MetaUI.NullChatSession());
            // The achievement service answers with one end-tutorial achievement that has no flags
            // and is not complete.
            fetched.Set(new[] { new Achievement { Flags = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new string[0]),
                AchievementType = RENSAREN.ServerClientCommons.Metagameplay.GameDataAchievementUtility.GetEndTutorialStartRotationAchievementId(staticData) } });
            // The daily quest update the main menu waits for. The news preload reads its files
            // from the next frame on, so the menu is not entered inside the answer.
            server.Events["OnRespondToMessage"].DynamicInvoke(server.Obj, new RENSAREN.Client.Interfaces.Events.MessageResponseEventArgs
            {
                Id = sent.Single(m => m.Message.Contains("ProcessDailyQuestUpdateMessage")).Id,
                SerializedData = new Dalvevio.Core.Compatibility.Serialization.JsonFxSerializer(false).Serialize(new MessageResponse(dailyQuestStatus,
                    new DailyQuestUpdate { Updates = new DailyQuestUpdate.DailyQuestSlotUpdate[0] }))
            });
            // Right after the answer the notification scene does not exist yet, which shows that
            // the menu is entered only in a later frame.
            Assert.DoesNotContain("CreateNotificationScene", ui.Calls);
            // Frames are pumped, with 500 as the limit, until the UI factory is asked for the
            // notification scene.
            PlayerLoop.Run(500, () => { Thread.Sleep(5); return ui.Calls.Contains("CreateNotificationScene"); });
            // The view model is read through two private fields by reflection: MetaController's
            // mMetaUserinterfaceController, then its mMainMenuViewModel.
            return (ui, displayName, achieved, sent, (RENSAREN.Client.Interfaces.ViewModels.MetaUI.IMainMenuViewModel)
                CampaignSettingsTests.Field(CampaignSettingsTests.Field(meta, "mMetaUserinterfaceController"), "mMainMenuViewModel"));
        }

        [Fact]
        public void OnlyALeagueMatchEndsWithTheLeagueDialog()
        {
            RunOnShippedData(c => c, (config, host) =>
            {
                var staticData = ShippedStaticData();
                // One containment and one dispatcher serve both match types in the loop, and so
                // does the single meta-gameplay instance.
                var containment = new APlayContainment(new GameClientCommunicationAdapter());
                var dispatcher = new UpdateDispatcher();
                IMetaGameplayInstance meta = new MetaGameplayInstanceFactory(Fake<RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Shop.IItemShopController>.New().Obj,
                        Fake<IAchievementService>.New().Obj, staticData, containment.MetaGameplayCommunicationAdapter,
                        containment.GameClientCommunicationAdapter, dispatcher)
                    .InstantiateMetaGameplay(NewAccount(), Fake<RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression.IAchievementServiceAdapter>.New().Obj,
                        Fake<RENSAREN.Client.Interfaces.Metagameplay.Shop.IBuyFlowController>.New().Obj, config.CatalogueGameName, Guid.Empty,
                        Fake<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IClientMasterImageViewModel>.New().Obj);
                var player = Fake<RENSAREN.Client.Interfaces.Mission.Player.IClientPlayerInfo>.New();
                // The player's meta-gameplay data is the instance's own, so rewards applied
                // through the player show up in meta.
                player.Handle = (name, args) => name == "get_AccountMetagameplayData" ? meta.AccountMetagameplayData : null;
                // The mission UI manager is created once for both match types and disposed in
                // finally.
                var missionUi = new MissionUserInterfaceManager(Fake<RENSAREN.Client.Interfaces.UserInterface.IUserInterfaceElementFactory>.New().Obj,
                    config.UI, Fake<RENSAREN.Client.Interfaces.Tutorial.ITutorialSystem>.New().Obj, Fake<RENSAREN.Client.Interfaces.Tutorial.IReactiveTutorialSystem>.New().Obj,
                    dispatcher, Fake<IMissionUserInterfaceContext>.New().Obj);
                try
                {
                    // Ranked is the league match; the match against the AI is the case that must
                    // show no league dialog.
                    foreach (var type in new[] { MatchType.Ranked, MatchType.VsArtificialIntelligence })
                    {
                        // A won match ends as ShowMissionEndScreenVisualizationItem ends it: the rewards,
                        // then the screens, which read the rest of the data and stop on their scene's art.
                        var statistics = new RENSAREN.ServerClientCommons.Gameworld.Statistics.MatchStatisticsManager(null, new Dictionary<ulong, string>(), null);
                        var players = new RENSAREN.Client.Mission.Player.ClientPlayerInfos(new[] { player.Obj });
                        // The predicate accepts every id.
                        var screens = missionUi.CreateMissionEndScreenManager(new UserInterfaceRootHolder().LogicRoot, id => true,
                            statistics, containment.MetaGameplayCommunicationAdapter,
                            staticData, players, type, meta, null, Fake<IMissionEndTransitionController>.New().Obj, Services(config));
                        screens.SetData(0, 1, true);
                        // Record.Exception catches what Show throws; a stack trace through the
                        // MissionEndSceneLogic constructor shows that Show got as far as building
                        // the end scene, after the rewards. If Show threw nothing, the null result
                        // makes .StackTrace throw and the test fails.
                        Assert.Contains("MissionEndSceneLogic..ctor", Record.Exception(screens.Show).StackTrace);
                        // A league points reward is left pending after a ranked match only.
                        Assert.Equal(type == MatchType.Ranked, meta.DelayedRewardRepository.DelayedRewards.Get<RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.ILeaguePointsReward>().Any());

                        // Their first screen, the league dialog, as the manager adds it to the sequence, with
                        // the view model the manager builds over the rewards the match left to apply.
                        var league = staticData.StaticMetagameplayData.CurrentLeague;
                        // The view model is built for a won match, over the rewards still pending
                        // in meta's repository and over the current league and its tiers.
                        var rewards = new RENSAREN.Client.UserInterface.ViewModels.CombatUI.RewardScreenStateViewModel(meta.AccountMetaDataViewModel,
                            meta.ClientMasterImageViewModel, meta.DelayedRewardRepository, RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MatchOutcomeType.Win,
                            new RENSAREN.Client.UserInterface.MissionEndScreen.ClientMissionRewardVisitor(meta.AccountMetagameplayData,
                                new RENSAREN.ServerClientCommons.Metagameplay.MetaMissionGameplayController(meta.AccountMetaDataController, meta.InventoryController, meta.LoadoutController)),
                            new RENSAREN.ServerClientCommons.Gameworld.MissionEnd.BadgeRewardProvider(statistics, staticData.GameplayData.MatchRewardBadges), 0, league,
                            new RENSAREN.ServerClientCommons.Metagameplay.LeagueTierCalculator(league.Tiers),
                            new RENSAREN.Client.Metagameplay.Progression.MissionBonusController(meta.MissionBonusReward, containment.MetaGameplayCommunicationAdapter, meta.AccountMetaDataController),
                            players, meta.PlayerLevelDataLookup,
                            new RENSAREN.Client.UserInterface.ViewModels.MetaUI.Progression.AchievementFactory(staticData.StaticMetagameplayData.Achievements, staticData.PresentationData, meta.AchievementServiceAdapter),
                            Services(config), new RENSAREN.ServerClientCommons.Metagameplay.Leagues.LeagueSeasonCalculator());
                        var dialog = Fake<RENSAREN.Client.Interfaces.UserInterface.RankedProgressionDialogPanel.IRankedProgressionDialogPanel>.New();
                        var scene = Fake<RENSAREN.Client.Interfaces.UserInterface.MissionEndScene.IMissionEndScene>.New();
                        // The scene answers only the ranked progression panel getter, with the
                        // dialog fake whose Show call is checked below.
                        scene.Handle = (name, args) => name == "get_RankedProgressionDialogPanel" ? dialog.Obj : null;
                        bool over = false;
                        // The callback runs when the sequence moves past its last state, setting
                        // over.
                        var sequence = new RENSAREN.Client.UserInterface.MissionEndScreen.MissionEndScreenStateManager(() => over = true);
                        // RankedProgressionState is not public, so it is looked up in the client
                        // assembly by name and built by reflection; sequence.Next is its way to
                        // advance, and Activator throws MissingMethodException if no constructor
                        // fits the arguments.
                        sequence.Add((RENSAREN.Client.Interfaces.UserInterface.MissionEndScreen.IMissionEndScreenState)Activator.CreateInstance(
                            typeof(RENSAREN.Client.UserInterface.MissionEndScreen.MissionEndScreenManager).Assembly.GetType("RENSAREN.Client.UserInterface.MissionEndScreen.RankedProgressionState"),
                            scene.Obj, (Action)sequence.Next, rewards, true, null));
                        sequence.Show();
                        // After a ranked match the dialog is shown; after a match against the AI
                        // it is not.
                        Assert.Equal(type == MatchType.Ranked, dialog.Calls.Contains("Show"));
                        // Without a dialog the state advances at once through sequence.Next, and
                        // the sequence, having no further state, reports its end.
                        Assert.Equal(type != MatchType.Ranked, over);
                    }
                }
                finally
                {
                    // Disposed even when an assertion fails inside the loop.
                    missionUi.Dispose();
                }
            });
        }

        [Fact]
        public void InDebugModeTheConsoleRunsItsCommandsAgainstTheClientsChallengeController()
        {
            // The debug menu, both loggers and the promise factory are static state replaced while
            // the client is built; they are saved here and restored in finally.
            RENSAREN.Client.Debugging.IDebugMenu menuBefore = GameClientUnityLauncher.DebugMenu;
            var loggerBefore = Logger.LoggerInstance;
            var nullLoggerBefore = Logger.NullLoggerInstance;
            var promisesBefore = Dalvevio.Core.Compatibility.NewPromises.PromiseFactory.Current;
            try
            {
                // Replace changes nothing unless the shipped file contains exactly
                // "<DebugMode>false</DebugMode>", so the test relies on that text being there.
                RunOnShippedData(c => c.Replace("<DebugMode>false</DebugMode>", "<DebugMode>true</DebugMode>"), (config, host) =>
                {
                    // The launcher's debug menu (GameClientUnityLauncher.StartClientLoading) gets the console as a tab.
                    var menu = Fake<RENSAREN.Client.Debugging.IDebugMenu>.New();
                    RENSAREN.Client.Debugging.Modules.IDebugMenuModule console = null;
                    // The second argument of AddTab is kept as the console module; every call
                    // answers null.
                    menu.Handle = (name, args) => { if (name == "AddTab") console = (RENSAREN.Client.Debugging.Modules.IDebugMenuModule)args[1]; return null; };
                    GameClientUnityLauncher.DebugMenu = menu.Obj;
                    // The login form and the connecting message read one part each of their art.
                    PanelPrefab<UIInput, InputLogicConnectionComponent>("GUI/Prefabs/LoginAndRegistration/LoginForm", "LoginForm", "UserNameInput");
                    PanelPrefab<UILabel, LabelLogicConnectionComponent>("GUI/Prefabs/MessageWindow_UI_Prefab", "MessageWindowPanel", "MessageLabel");
                    // Building the client is enough to add the console tab to the debug menu; the
                    // instance itself is not kept.
                    new GameClientNonUnity(ClientRuntimePlatform.Instance,
                        new RENSAREN.Client.APlayIntegration.APlayContainment(new RENSAREN.Client.APlayIntegration.Adapter.GameClientCommunicationAdapter()),
                        config, host, host.gameObject.AddComponent<RENSAREN.Client.APlayIntegration.APlayLoggingBridge>(),
                        Fake<IApplicationPauseRegistry>.New().Obj, Fake<IApplicationFocusRegistry>.New().Obj,
                        new RENSAREN.Client.FacebookFacadeProvider(host.gameObject), new RENSAREN.Client.Instrumentations.Instrumentation(),
                        new RENSAREN.Client.UserInterface.UserInterfaceRootHolder(), new UpdateDispatcher(),
                        Fake<RENSAREN.Client.Interfaces.UserInterface.LoadingSceneInit.ILoadingSceneInit>.New().Obj);

                    // Typed into the open console, the first tutorial's challenge is asked of the
                    // challenge controller, which puts up the ready screen (its back button's anchor).
                    console.OnOpen();
                    // One GUI pass runs before any key is typed.
                    console.OnWindowGui();
                    // Each character is delivered as its own KeyDown event, followed by a GUI
                    // pass; the carriage return is sent as the Return key, which submits the line.
                    foreach (char key in "LoadScene tut1\r")
                    {
                        Event.current = new Event { type = EventType.KeyDown, character = key, keyCode = key == '\r' ? KeyCode.Return : KeyCode.None };
                        console.OnWindowGui();
                    }
                    // Finding this anchor shows that the ready screen was created by the challenge
                    // controller.
                    Assert.NotNull(UnityEngine.GameObject.Find("Anchor_NavigationLeft1"));
                    // In debug mode the client's logger is a CompositeLogger.
                    Assert.IsType<RENSAREN.Core.Compability.Logging.CompositeLogger>(Logger.LoggerInstance);
                });
            }
            finally
            {
                // The event, the debug menu, the loggers and the promise factory are put back in
                // finally so later tests see them as they were.
                Event.current = null;
                GameClientUnityLauncher.DebugMenu = menuBefore;
                Logger.LoggerInstance = loggerBefore;
                Logger.NullLoggerInstance = nullLoggerBefore;
                Dalvevio.Core.Compatibility.NewPromises.PromiseFactory.Current = promisesBefore;
            }
        }

        [Fact]
        public void AReconnectAfterTheQuietPeriodKeepsTheTimeLeft()
        {
            var clock = new Clock();
            // ATimeProvider.Current is global, so the reset in finally keeps the frozen clock from
            // leaking into other tests.
            ATimeProvider.Current = clock;
            try
            {
                var client = Fake<IAPlayGameClient>.New();
                var connection = Fake<IGameClientConnection>.New();
                // The connection reports the gameplay version "1", the same version the state
                // owner is built with.
                connection.Handle = (name, args) => name == "get_RequiredGameplayVersion" ? "1" : null;
                var observer = Fake<IClientConnectionStateMachineObserver>.New();
                var dispatcher = new UpdateDispatcher();
                // The client is wrapped in an observable variable; 30f, 10f and "1" are passed to
                // the owner as they stand.
                var owner = new ClientConnectionStateOwner(new ObservableVariable<IAPlayGameClient>(client.Obj), new BackgroundRunner(), dispatcher, 30f, 10f, "1");
                owner.RegisterObserver(observer.Obj);
                // The stored handlers raise connect, then disconnect, then a failed connection, in
                // that order.
                client.Events["OnConnected"].DynamicInvoke(connection.Obj);
                client.Events["OnDisconnected"].DynamicInvoke();
                client.Events["OnConnectionFailed"].DynamicInvoke(); // the first reconnect fails at once
                // So far the owner has asked the client to reconnect exactly once.
                Assert.Equal(1, client.Calls.Count(c => c == "Reconnect"));

                clock.Time += TimeSpan.FromSeconds(3); // the quiet period (2 s) is over
                // The frame's delta of 3 seconds matches the clock's advance, and the second
                // reconnect starts within this single update.
                dispatcher.Update(new DeltaTime(3f, 3f));
                Assert.Equal(2, client.Calls.Count(c => c == "Reconnect"));
                // Ten more frames of 0.1 s each add one second, and the observer must not be told
                // that the disconnect is permanent.
                for (int frame = 0; frame < 10; frame++) dispatcher.Update(new DeltaTime(0.1f, 0.1f));
                Assert.DoesNotContain("OnPermanentDisconnect", observer.Calls);
            }
            finally
            {
                ATimeProvider.ResetToDefault();
            }
        }

        [Fact]
        public void UniWebAnswersOnTheMainLoopAndKeepsTheSessionCookie()
        {
            var http = new HttpListener();
            // The port is probed free first, then the HTTP listener binds it.
            int port = FreePort();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            var cookies = new List<string>();
            // The server thread answers exactly two requests and records each one's Cookie header,
            // which is null when the request sends none.
            var server = new Thread(() =>
            {
                try
                {
                    for (int i = 0; i < 2; i++)
                    {
                        HttpListenerContext context = http.GetContext();
                        cookies.Add(context.Request.Headers["Cookie"]);
                        // The chat server sets its session cookie on the session path only.
                        if (i == 0) context.Response.AppendHeader("Set-Cookie", "session=abc; Path=/session");
                        // The response body is "ok", and closing the response ends the exchange.
                        context.Response.Close(Encoding.UTF8.GetBytes("ok"), false);
                    }
                }
                catch (HttpListenerException)
                {
                    // The listener was closed by a test that ended early.
                }
            });
            server.Start();
            try
            {
                var web = new WebClientImpl(new Dalvevio.UnityWeb.UniWebRequestFactory());
                var answers = new List<int>();
                // Both requests pass strings through unchanged and record the id of the thread
                // that runs their success continuation.
                Action<string> request = path => web.ProcessRequest<string>("http://127.0.0.1:" + port + path, HttpRequestMethod.Get,
                        with => with.RequestSerializer(new IdentitySerializer<string>()).ResponseDeserializer(new IdentitySerializer<string>()))
                    .Then(p => answers.Add(Thread.CurrentThread.ManagedThreadId));
                request("/session/connect");
                Thread.Sleep(300);
                // After 300 ms nothing has been recorded, because the continuation waits for the
                // synchronization context to be pumped.
                Assert.Empty(answers); // not before the main loop runs
                // WaitOnMainLoop pumps that context on this thread until the first answer has been
                // recorded.
                WaitOnMainLoop(() => answers.Count == 1);
                // This path lies outside the cookie's /session path, yet cookies[1] below is still
                // expected to carry the session cookie.
                request("/channels/Default/join");
                WaitOnMainLoop(() => answers.Count == 2);

                // Every continuation ran on the test thread, the one that pumps the loop.
                Assert.All(answers, id => Assert.Equal(Thread.CurrentThread.ManagedThreadId, id));
                // The first request carried no cookie.
                Assert.Null(cookies[0]);
                Assert.Contains("session=abc", cookies[1]);
            }
            finally
            {
                // Joining first gives the server thread up to 5 seconds to finish; closing the
                // listener afterwards makes a GetContext that is still waiting throw
                // HttpListenerException, which the thread catches.
                server.Join(5000);
                http.Close();
            }
        }

        [Fact]
        public void AnErrorStatusFailsTheHttpRequestWithTheServersBody()
        {
            var http = new HttpListener();
            int port = FreePort();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            var server = new Thread(() =>
            {
                try
                {
                    HttpListenerContext context = http.GetContext();
                    context.Response.StatusCode = 500;
                    // A 500 status with a text body that the error must carry.
                    context.Response.Close(Encoding.UTF8.GetBytes("achievements are offline"), false);
                }
                catch (HttpListenerException)
                {
                    // The listener was closed by a test that ended early.
                }
            });
            server.Start();
            try
            {
                // The .NET request with the status-code error handler, as the achievement service's web client.
                var web = new WebClientImpl(new HttpWebRequestFactory(TimeSpan.FromSeconds(5)));
                // The StatusCodeErrorHandler turns the error status into the promise's error.
                IPromise<WebResponse<string>> answer = web.ProcessRequest<string>("http://127.0.0.1:" + port + "/achievements", HttpRequestMethod.Get,
                    with => with.RequestSerializer(new IdentitySerializer<string>()).ResponseDeserializer(new IdentitySerializer<string>()).ErrorHandler(new StatusCodeErrorHandler()));
                // Polls up to 500 times, 10 ms apart, so roughly 5 seconds pass before the
                // assertions run.
                for (int i = 0; i < 500 && !answer.HasFinished; i++) Thread.Sleep(10);

                Assert.True(answer.HasFinished);
                // The error is the handler's own exception type, not a transport failure.
                Assert.IsType<StatusCodeErrorHandler.StatusCodeException>(answer.Error);
                // Its message ends with the body the server sent.
                Assert.EndsWith("Response body: achievements are offline", answer.Error.Message);
            }
            finally
            {
                server.Join(5000);
                http.Close();
            }
        }

        [Fact]
        public void TheSteamSessionReadsTicketAndIdFromTheSteamClient()
        {
            // The signed-in user of the Steamworks stand-in, the same as PlatformTests' user.
            Environment.SetEnvironmentVariable("STEAMWORKS_STUB_USER_ID", "76561190000000001");
            // The provider is created after the variable is set, so it reads this user; it is
            // released in finally.
            var provider = new RENSAREN.Client.GamingPlatform.SteamDataProvider();
            try
            {
                // As StandalonePlatform hands a Steam session its Steamworks facade.
                var steam = new RENSAREN.Client.ExternalServices.InAppBillingSteam.SteamPluginAdapter(
                    new Dalvevio.Core.Compatibility.AotCompatibleAction<Dalvevio.Core.Unity.Interfaces.SteamMicroTxnAuthorizationResponse>(), provider);

                Assert.True(provider.IsSteamAvailable);
                Assert.Equal("76561190000000001", steam.SteamId);
                // BitConverter gives the id's 8 bytes in machine order, each formatted as two
                // lowercase hex digits, so the ticket's first 16 characters must be exactly those.
                Assert.StartsWith(string.Concat(BitConverter.GetBytes(76561190000000001UL).Select(b => b.ToString("x2"))), steam.AuthTicket);
            }
            finally
            {
                provider.ReleaseManagedResources();
            }
        }

        [Fact]
        public void APushTokenFromBeforeTheLoginIsHandedOver()
        {
            var bridge = Fake<IPushwooshBridge>.New();
            var client = new PushWooshClient(bridge.Obj);
            // The registration succeeds before anything asks for the token, through the handler
            // the client added to the bridge.
            bridge.Events["OnRegistrationSucceeded"].DynamicInvoke("token");

            // The request comes after the token has arrived.
            IPromise<string> token = client.InitializePushToken();

            // The promise is already finished when returned, holding the token received earlier.
            Assert.True(token.HasFinished);
            Assert.Equal("token", token.Value);
        }

        [Fact]
        public void EveryMatchEndReturnsToTheMainMenuAndTheDebriefingRunsOnce()
        {
            // A mission as MissionController runs it: the loading screen hands over, the instance
            // reports ready and later asks to be shut down (after the players left).
            var loadingScreen = Fake<RENSAREN.Client.Interfaces.ILoadingScreenManager>.New();
            // SetPlayers runs its fourth argument at once, so the loading screen hands over
            // without waiting.
            loadingScreen.Handle = (name, args) => name == "SetPlayers" ? Call((Action)args[3]) : null;
            var mission = Fake<RENSAREN.Client.Interfaces.Mission.IMissionInstance>.New();
            var factory = Fake<RENSAREN.Client.Interfaces.Mission.IMissionInstanceFactory>.New();
            // CreateMissionInstance passes the mission fake at once to its fourth argument, the
            // callback that reports the instance ready.
            factory.Handle = (name, args) => name == "CreateMissionInstance" ? Call(() => ((Action<RENSAREN.Client.Interfaces.Mission.IMissionInstance>)args[3])(mission.Obj)) : null;
            var missionController = new RENSAREN.Client.Mission.MissionController(factory.Obj, loadingScreen.Obj,
                Fake<RENSAREN.Client.Interfaces.IServiceFactory>.New().Obj, new RENSAREN.ServerClientCommons.Metagameplay.Leagues.LeagueSeasonCalculator(),
                new RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues.League());
            // Services are initialized with a chat view model fake and null for the rest.
            missionController.OnServicesInitialized(Fake<RENSAREN.Client.Interfaces.ViewModels.MetaUI.IChatViewModel>.New().Obj, null, null, null, null);

            // The rules of the transition on the mission controller's shutdown; the client's join
            // (GameClientNonUnity) is past the server's mission start and the level's content.
            var meta = Fake<IMetaController>.New();
            // The transition controller turns a shutdown of the mission controller's mission into
            // a return to the main menu through meta.
            var transition = new MissionEndTransitionController(meta.Obj, missionController);

            int debriefings = 0;
            var metaUi = Fake<RENSAREN.Client.Interfaces.Metagameplay.IMetaUserinterfaceController>.New();
            // The UI controller answers only the achievement popup controller getter.
            metaUi.Handle = (name, args) => name == "get_AchievementPopupController" ? Fake<IAchievementPopupController>.New().Obj : null;
            for (int match = 0; match < 2; match++)
            {
                // Each match starts a mission with two ranked players, one of them an opponent,
                // and the same transition controller.
                missionController.StartMission(MissionData(transition), metaUi.Obj, null);
                // A won scripted mission with a debriefing (StartNextMissionScreenState) sets it.
                if (match == 0) transition.SetCustomTransition(() => debriefings++, null);
                // Raises the shutdown request through the stored handler, the most recent one
                // added to the mission fake.
                mission.Events["OnShutdownRequest"].DynamicInvoke(mission.Obj, EventArgs.Empty);
            }

            // Both matches end with a transition to the main menu, whether or not a custom
            // transition was set.
            Assert.Equal(2, meta.Calls.Count(c => c == "TransitionToMainMenu"));
            // The debriefing ran for the first match only, and only once.
            Assert.Equal(1, debriefings);
        }

        /// <summary>
        /// Runs the action and returns null, so that an expression-bodied Handle can react to a
        /// call whose answer does not matter.
        /// </summary>
        private static object Call(Action action) { action(); return null; }

        // What a service returns for a request that stays unanswered: a promise never set.
        private static object Unanswered<T>(string method)
        {
            // Interface methods inherited from other interfaces are missing from GetMethods on the
            // interface itself, so those interfaces are searched too; First takes the first method
            // with that name and throws if there is none.
            Type type = new[] { typeof(T) }.Concat(typeof(T).GetInterfaces()).SelectMany(i => i.GetMethods()).First(m => m.Name == method).ReturnType;
            // An IPromise<X> return gets a new Promise<X> built by its parameterless constructor
            // and never set; any other return gets null.
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IPromise<>) ? Activator.CreateInstance(typeof(Promise<>).MakeGenericType(type.GetGenericArguments())) : null;
        }

        // The static data as the GameClientNonUnity constructor loads it.
        private static RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData.IStaticData ShippedStaticData()
        {
            // Loads the "staticData" resource through the JSON composite adapter and returns the
            // StaticData of the loaded instance.
            return StaticDataInstance.Load(StaticDataLoader.CreateForClient(
                new RENSAREN.Client.ResourceLoading.JsonCompositeResourceAdapter("staticData"))).StaticData;
        }

        private static ServiceFactory Services(BaseConfiguration config)
        {
            // A new factory for each call, over a context from an updatable system built with 0f
            // and the UniWeb request factory.
            return new ServiceFactory(config, new SynchronizationContextUpdatableSystem(0f).Context, new Dalvevio.UnityWeb.UniWebRequestFactory());
        }

        // The game server's data of a new account: no name yet, nothing owned.
        private static MetaGameplayData NewAccount()
        {
            // The arrays are empty rather than null and the seed parts are set explicitly.
            return new MetaGameplayData
            {
                AccountMetaGameplay = new AccountMetagameplayData { SeasonAccountData = new SeasonAccountData(), ActiveDailyQuests = new AccountDailyQuestSlotData[0] },
                Inventory = new RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Inventory(),
                Loadout = new RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Loadout(),
                Seed = new MetaGameplayData.SeedPackage { Seed0 = 1, Seed1 = 2, Seed2 = 3, Seed3 = 4 }
            };
        }

        private static RENSAREN.Client.Interfaces.Mission.MissionInstanceData MissionData(IMissionEndTransitionController transition)
        {
            // Two players, the first one's own and the second an opponent, both in a ranked match;
            // any other member answers null or a default value.
            var players = new[] { false, true }.Select(opponent =>
            {
                var player = Fake<RENSAREN.Client.Interfaces.Mission.Player.IClientPlayerInfo>.New();
                player.Handle = (name, args) => name == "get_IsOpponent" ? (object)opponent : name == "get_MatchType" ? (object)RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MatchType.Ranked : null;
                return player.Obj;
            }).ToList();
            var collection = Fake<RENSAREN.Client.Interfaces.Mission.Player.IClientPlayerInfoCollection>.New();
            // Only GetEnumerator is answered, with a fresh enumerator over the two players on each
            // call, so the collection can be iterated more than once.
            collection.Handle = (name, args) => name == "GetEnumerator" ? players.GetEnumerator() : null;
            // The level name is "Level" and the transition controller is passed last; the other
            // values are null.
            return new RENSAREN.Client.Interfaces.Mission.MissionInstanceData("Level", collection.Obj, null, null, null, null, null, null, transition);
        }

        private static void WaitOnMainLoop(Func<bool> done)
        {
            // The deadline is 10 seconds of wall-clock time; each pass pumps the synchronization
            // context with 0.1 and sleeps 10 ms.
            DateTime deadline = DateTime.UtcNow.AddSeconds(10);
            while (!done() && DateTime.UtcNow < deadline)
            {
                SynchronizationContextUpdater.Instance.Update(0.1f);
                Thread.Sleep(10);
            }
            // done is checked once more, so the test fails when the deadline passed without the
            // condition becoming true.
            Assert.True(done());
        }

        /// <summary>
        /// The blank prefab the resources give for a panel, as the panel loads it, with the panel's
        /// connector and the one part its code reads, on that part's widget.
        /// </summary>
        private static void PanelPrefab<TWidget, TConnector>(string path, string panel, string part) where TWidget : Component where TConnector : AnLogicConnectionComponent
        {
            // The cast throws if the path does not load a GameObject; if nothing loads, prefab is
            // null and AddComponent throws.
            var prefab = (UnityEngine.GameObject)Resources.Load(path);
            prefab.AddComponent<UIPanel>();
            // The panel connector is named after the panel, the name under which the panel's code
            // looks it up.
            prefab.AddComponent<PanelLogicConnectionComponent>().Name = panel;
            var child = new UnityEngine.GameObject(part);
            // The part becomes a direct child of the prefab and carries the widget and a connector
            // named after the part.
            child.transform.parent = prefab.transform;
            child.AddComponent<TWidget>();
            child.AddComponent<TConnector>().Name = part;
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            // The port chosen by the operating system is read before the probe is stopped; it is
            // free again once this returns, for the caller to bind.
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // A local configuration that lists one fallback port takes the place of the shipped list.
        [Fact]
        public void ALocalConfigurationWithOneFallbackPortReplacesTheShippedList()
        {
            // The shipped list is edited to two ports; the local overlay lists only 9000, and that
            // list is the one the configuration ends up with.
            BaseConfiguration config = LoadConfiguration(shipped => shipped.Replace("<Port>8091</Port>", "<Port>8091</Port><Port>8097</Port>"), null);
            Assert.Equal(new[] { 9000 }, config.FallbackPorts);
        }

        // A remote configuration that arrives cut off is skipped: the local one is still merged and the configuration delivered.
        [Fact]
        public void ACutOffRemoteConfigurationStillDeliversTheConfiguration()
        {
            var remote = Fake<RENSAREN.UnityCommons.Interfaces.Utilities.IRemoteFileLoader>.New();
            // The remote loader answers at once with XML cut off before its closing tags.
            remote.Handle = (name, args) => Call(() => ((Action<RENSAREN.UnityCommons.Interfaces.Utilities.LoadResult<string>>)args[1])(new RENSAREN.UnityCommons.Interfaces.Utilities.LoadResult<string>(
                "<BaseConfiguration><FallbackPorts><Port>8097</Port>")));
            // Setting the remote path makes the loader request the remote file at all.
            BaseConfiguration config = LoadConfiguration(shipped => shipped.Replace("<RemoteClientBaseConfigPath></RemoteClientBaseConfigPath>", "<RemoteClientBaseConfigPath>remote</RemoteClientBaseConfigPath>"), remote.Obj);
            // The cut-off remote file is ignored, and the local overlay's port is still the
            // result.
            Assert.Equal(new[] { 9000 }, config.FallbackPorts);
        }

        /// <summary>
        /// Loads the shipped base configuration, edited, with a local overlay that lists the one
        /// fallback port 9000, and the given remote loader.
        /// </summary>
        private static BaseConfiguration LoadConfiguration(Func<string, string> editShipped, RENSAREN.UnityCommons.Interfaces.Utilities.IRemoteFileLoader remote)
        {
            // The shipped configuration is read straight from the repository, then edited by the
            // caller's function.
            string shipped = editShipped(File.ReadAllText(Path.Combine(RepositoryRoot(), "041_RENSARENClient", "UnityStandInData", "Resources", "Mobile_Access_TMP", "clientBaseConfig.xml")));
            var files = Fake<RENSAREN.UnityCommons.Interfaces.Utilities.IFileLoader>.New();
            // One fake serves both file loaders and answers synchronously through its second
            // argument: the path "local" gets the overlay, any other path the edited shipped text.
            files.Handle = (name, args) => Call(() => ((Action<RENSAREN.UnityCommons.Interfaces.Utilities.LoadResult<string>>)args[1])(new RENSAREN.UnityCommons.Interfaces.Utilities.LoadResult<string>(
                (string)args[0] == "local" ? "<BaseConfiguration><FallbackPorts><Port>9000</Port></FallbackPorts></BaseConfiguration>" : shipped)));
            BaseConfiguration config = null;
            // All loaders answer synchronously, so the callback has set config before Load
            // returns; otherwise this would return null.
            new RENSAREN.Client.ResourceLoading.DefaultConfigurationLoader("base", files.Obj, remote, "local", files.Obj).Load(result => config = result.Value);
            return config;
        }

        /// <summary>
        /// Points the engine stand-in at a copy of the shipped data (its configuration edited),
        /// initializes the runtime platform as GameClientUnityLauncher.Awake does, loads the
        /// configuration through the platform's loader and hands it to the platform, then runs the
        /// check with it and with the object that plays the launcher's part.
        /// </summary>
        private static void RunOnShippedData(Func<string, string> editConfig, Action<BaseConfiguration, Coroutines> check)
        {
            // A GUID in the "N" format gives every run its own temporary folder.
            string data = Path.Combine(Path.GetTempPath(), "OnlineStartTests-" + Guid.NewGuid().ToString("N"));
            CopyFolder(Path.Combine(RepositoryRoot(), "041_RENSARENClient", "UnityStandInData"), data);
            string file = Path.Combine(data, "Resources", "Mobile_Access_TMP", "clientBaseConfig.xml");
            // Only the copy's configuration is edited; the repository file stays untouched.
            File.WriteAllText(file, editConfig(File.ReadAllText(file)));
            // The previous value is restored in finally; if it was null, the variable is removed
            // again.
            string before = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA");
            Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", data);
            // The loop is reset before the run and again afterwards, so no coroutines or frame
            // work carry over between tests.
            PlayerLoop.Reset();
            // Loaded text stays cached by its path, so another run's configuration would be read.
            foreach (UnityEngine.Object asset in Resources.FindObjectsOfTypeAll(typeof(TextAsset))) Resources.UnloadAsset(asset);
            try
            {
                var host = new UnityEngine.GameObject("launcher").AddComponent<Coroutines>();
                var containment = new APlayContainment(new GameClientCommunicationAdapter());
                // The launcher object is passed twice, as the coroutine service and as the push
                // bridge getter, and a new containment is built for the platform.
                ClientRuntimePlatform.Initialize(new RuntimePlatformFactory(new RENSAREN.Client.ApplicationEnvironment(), host, containment, host));
                BaseConfiguration config = null;
                // Loading is asynchronous; frames are pumped below until the callback has stored
                // the configuration.
                ClientRuntimePlatform.Instance.CreateConfigurationLoader().Load(result => config = result.Value);
                PlayerLoop.Run(500, () => { Thread.Sleep(5); return config != null; });
                Assert.NotNull(config);
                // The platform receives the configuration before the check runs, as after the
                // launcher's own load.
                ClientRuntimePlatform.Instance.OnConfigurationLoaded(config);
                check(config, host);
            }
            finally
            {
                PlayerLoop.Reset();
                Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", before);
                // Deletes the copied folder and everything in it.
                Directory.Delete(data, true);
            }
        }

        private static string RepositoryRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "RENSAREN.Client.csproj"))) folder = folder.Parent;
            return folder.FullName;
        }

        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            // Files are copied first, then each subfolder recursively; File.Copy does not
            // overwrite, which is fine because the target folder is new.
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string folder in Directory.GetDirectories(from)) CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
        }
    }
}
