using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.DataMining.Interfaces.Achievements;
using Dalvevio.Core.Compatibility.Serialization;
using PrilaVik.Generated.Intern.Client;
using RENSAREN.Client.APlayIntegration.Adapter;
using RENSAREN.Client.APlayIntegration.CommunicationObjects;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Events;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface.LoginAndRegistrationScene;
using RENSAREN.Client.Metagameplay.Shop;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Client.Metagameplay.Friends;
using RENSAREN.Client.Mission;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;
using TormeTo;
using Xunit;

namespace RENSAREN.Tests
{
    [Collection("Engine")]
    public class OnlineMatchTests
    {
        // The meta adapter over a communication object that keeps what the client sends and lets
        // the test answer as the game server does.
        private static (MetaGameplayCommunicationAdapter, Action<string, ulong>) ConnectedAdapter()
        {
            var channel = MissionFlowTests.Fake<IMetaGameplayCommunicationObject>.New();
            EventHandler<MessageResponseEventArgs> respond = null;
            channel.Handle = (name, args) =>
            {
                if (name == "add_OnRespondToMessage") respond = (EventHandler<MessageResponseEventArgs>)args[0];
                return null;
            };
            var adapter = new MetaGameplayCommunicationAdapter();
            adapter.Init(channel.Obj, null, null, null);
            return (adapter, (json, id) => respond(channel.Obj, new MessageResponseEventArgs { SerializedData = json, Id = id }));
        }

        // The game server answers an awaited message with a MessageResponse written by the same
        // serializer; its status and data reach the promise of the message.
        [Fact]
        public void GameServerAnswerIsReadBackWithItsData()
        {
            var (adapter, answer) = ConnectedAdapter();
            var coupon = adapter.RedeemCouponCode("CODE", Guid.NewGuid());
            var masterImage = adapter.UpdateMasterImage(5, Guid.NewGuid());

            var server = new JsonFxSerializer(false);
            answer(server.Serialize(new MessageResponse(MessageResponse.StatusCodes.OK, new CouponRequestResponse { Success = true, PackageName = "Starter" })), 1);
            answer(server.Serialize(new MessageResponse(MessageResponse.StatusCodes.OK, 42)), 2);

            Assert.Equal("Starter", coupon.Value.PackageName);
            Assert.Equal(42L, masterImage.Value);
        }

        // A status other than OK fails the promise with the server's answer, data and all.
        [Fact]
        public void GameServerErrorStatusFailsTheMessage()
        {
            var (adapter, answer) = ConnectedAdapter();
            var coupon = adapter.RedeemCouponCode("CODE", Guid.NewGuid());
            coupon.OnError(p => { });

            answer(new JsonFxSerializer(false).Serialize(new MessageResponse(MessageResponse.StatusCodes.MessageUnknown, "no such message")), 1);

            var error = Assert.IsType<SendMessageException>(coupon.Error);
            Assert.Equal(MessageResponse.StatusCodes.MessageUnknown, error.Response.Status);
        }

        private const string OwnAccount = "6f0b2c1e-8a5d-4c1b-9f3e-2d7a4b8c9e01";

        // The server's meta object with the account hash it was read with.
        private sealed class LoadedMetaGameplayObject : __MetaGameplayCommunicationObject
        {
            public LoadedMetaGameplayObject() { AccountHash_ = OwnAccount; }
        }

        // The server accepts a match start against the AI: its configuration lists the AI's team
        // first. The skeleton hands the gameworld channel on as the client's gameworld object and
        // the adapter raises the mission with the players read from the configuration (and the
        // match's data over the static data given).
        internal static (MissionInstanceReceivedEventArgs, MissionInfo, GameworldCommunicationObject) AcceptMatchStart(IStaticData staticData = null)
        {
            var configuration = new MatchConfiguration { Mapname = "Level01" };
            configuration.Teams.Add(new Team(new AIControlledPlayer { ID = 7, Name = "Bot", MatchType = MatchType.VsArtificialIntelligence }) { ID = 0 });
            configuration.Teams.Add(new Team(new HumanPlayer { ID = 3, Name = "Me", AccountHash = OwnAccount, MatchType = MatchType.VsArtificialIntelligence }) { ID = 1 });

            MissionInfo created = default(MissionInfo);
            var containment = MissionFlowTests.Fake<IAPlayContainment>.New();
            containment.Handle = (name, args) => { if (name == nameof(IAPlayContainment.CreateMissionCommunicationAdapter)) created = (MissionInfo)args[0]; return null; };
            // As the connection creates it when the server sends it (__MetaGameplayCommunicationObject.readFromStream).
            APlayInitializer.SetInitializer(new LoadedMetaGameplayObject());
            var meta = new MetaGameplayCommunicationObject(containment.Obj, staticData);
            APlayInitializer.SetInitializer(null);
            var adapter = new MetaGameplayCommunicationAdapter();
            adapter.Init(meta, null, null, null);
            MissionInstanceReceivedEventArgs received = null;
            adapter.OnMissionInstanceReceived += (sender, e) => received = e;

            var gameworld = new GameworldCommunicationObject();
            meta.onInternStartMissionAccepted(new __MissionInfo(new JsonFxSerializer(false).Serialize(configuration), gameworld, null, null));
            return (received, created, gameworld);
        }

        [Fact]
        public void MatchStartAcceptedRaisesTheMissionOnTheGameworldChannel()
        {
            var (received, created, gameworld) = AcceptMatchStart();

            Assert.Same(gameworld, created.GameworldChannel);
            Assert.Equal("Level01", received.MapName);
            Assert.Equal(new[] { 7UL, 3UL }, received.PlayerInfos.Select(p => p.ID));
            Assert.Equal(new Guid(OwnAccount), received.PlayerInfos.Single(p => !p.IsOpponent).AccountHash);
        }

        // Against the AI no match chat is joined: the combat gets a chat promise that never
        // arrives, so its chat button stays off, and the loading screen shows the local player as
        // "me" though the AI's team comes first.
        [Fact]
        public void CombatAgainstTheAiStartsWithTheChatOffAndTheLocalPlayerFirst()
        {
            var (received, _, _) = AcceptMatchStart();
            var loading = MissionFlowTests.Fake<ILoadingScreenManager>.New();
            IClientPlayerInfo me = null, opponent = null;
            loading.Handle = (name, args) =>
            {
                if (name == nameof(ILoadingScreenManager.SetPlayers)) { me = (IClientPlayerInfo)args[0]; opponent = (IClientPlayerInfo)args[1]; ((Action)args[3])(); }
                return null;
            };
            var factory = MissionFlowTests.Fake<RENSAREN.Client.Interfaces.Mission.IMissionInstanceFactory>.New();
            IPromise<IChatChannelViewModel> channel = null;
            factory.Handle = (name, args) => { channel = (IPromise<IChatChannelViewModel>)args[2]; return null; };
            var popups = MissionFlowTests.Fake<IAchievementPopupController>.New();
            var metaUserinterface = MissionFlowTests.Fake<IMetaUserinterfaceController>.New();
            metaUserinterface.Handle = (name, args) => name == "get_AchievementPopupController" ? popups.Obj : null;
            var controller = new MissionController(factory.Obj, loading.Obj, MissionFlowTests.Fake<IServiceFactory>.New().Obj,
                MissionFlowTests.Fake<ILeagueSeasonCalculator>.New().Obj, new League());
            controller.OnServicesInitialized(new NullChatViewModel(), null, null, null, null);

            controller.StartMission(new RENSAREN.Client.Interfaces.Mission.MissionInstanceData(received.MapName, received.PlayerInfos, null, null, received.MatchSpecificData, null, null, null, null), metaUserinterface.Obj, null);

            Assert.Equal((3UL, 7UL), (me.ID, opponent.ID));
            // The combat screen's chat button waits on this promise (a null one threw there).
            Assert.False(channel.HasFinished);
        }

        // Answers what a test names; whatever else it is asked for comes back as another such
        // fake (an interface) or the type's default, and every call is noted with its arguments.
        public class Auto : DispatchProxy
        {
            public Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>();
            public List<(string, object[])> Calls = new List<(string, object[])>();

            public static T New<T>(Auto parent = null) { return (T)New(typeof(T), parent); }
            private static object New(Type type, Auto parent)
            {
                var fake = (Auto)DispatchProxy.Create(type, typeof(Auto));
                if (parent != null) (fake.Answers, fake.Calls) = (parent.Answers, parent.Calls);
                return fake;
            }

            protected override object Invoke(MethodInfo method, object[] args)
            {
                Calls.Add((method.Name, args));
                if (Answers.TryGetValue(method.Name, out var answer)) return answer(args);
                if (method.ReturnType.IsInterface) return New(method.ReturnType, this);
                return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
            }
        }

        // The menu's music, as the content holds it.
        internal sealed class MenuMusic : Dalvevio.Unity.ResourceLoading.IResourceLoader
        {
            public T Load<T>(string path) where T : UnityEngine.Object { return path == "Sound/Music/Music_Menu_0000" ? UnityEngine.AudioClip.Create(path, 1, 1, 44100, false) as T : null; }
        }

        // When the chat can't connect the menu goes on with the null chat: MetaController's
        // OnChatInitializeError stands the friends list on the null chat's session and, the
        // achievements being in, enters the menu with both.
        [Fact]
        public void WithoutChatTheMenuIsEnteredOnTheNullChat()
        {
            Dalvevio.Unity.ResourceLoading.UnityResources.AddLoader(new MenuMusic());
            var chat = Auto.New<IChatAndFriendsService>();
            var root = (Auto)(object)chat;
            EventHandler<MetaGameplayInitializedEventArgs> metaInitialized = null;
            var achievements = new Promise<IEnumerable<Achievement>>();
            var connection = new Promise<ISession>();
            root.Answers["Connect"] = a => connection;
            root.Answers["add_OnMetaGameplayInitialized"] = a => metaInitialized = (EventHandler<MetaGameplayInitializedEventArgs>)a[0];
            root.Answers["get_AccountHash"] = a => OwnAccount;
            root.Answers["GetAchievementsForAccount"] = a => achievements;
            root.Answers["CreateNullChat"] = a => new NullChatViewModel();
            var configuration = new BaseConfiguration { CouponServiceAppKey = Guid.Empty.ToString(), MaximumAllowedFriends = 20 };
            var buyFlow = new BuyFlowController(Auto.New<IBuyFlowUserInterfaceFactory>(root), Auto.New<IMetaGameplayCommunicationAdapter>(root), null, false, null, 0f, null);
            new MetaController(Auto.New<IClientConnectionStateDispatcher>(root), Auto.New<ILoginAndRegistrationScene>(root), Auto.New<IAccountSystemCommunication>(root),
                Auto.New<IMetaGameplayCommunicationAdapter>(root), Auto.New<RENSAREN.Client.Interfaces.Mission.IMissionController>(root), Auto.New<ILevelStarter>(root), Auto.New<IMetaUserinterfaceController>(root),
                Auto.New<IMetaGameplayViewmodelFactory>(root), null, chat, Auto.New<ILoadingScreenManager>(root), Auto.New<IMetaGameplayInstanceFactory>(root),
                null, buyFlow, Auto.New<IErrorView>(root), Auto.New<ITutorialFactory>(root), Auto.New<IAchievementService>(root), Auto.New<IMetaTutorialUserInterfaceController>(root),
                Auto.New<IApplicationPauseRegistry>(root), Auto.New<IStaticData>(root), configuration, Auto.New<IApplicationFocusRegistry>(root), Auto.New<IInstrumentation>(root));

            metaInitialized(null, new MetaGameplayInitializedEventArgs(null, Auto.New<IUserCredentials>(root)));
            achievements.Set(new Achievement[0]);
            Assert.DoesNotContain(root.Calls, c => c.Item1 == "StartMainMenuEntering");
            connection.Set(new Exception("chat down"));

            Assert.Contains(root.Calls, c => c.Item1 == "StartMainMenuEntering" && (bool)c.Item2[0]);
            var menu = root.Calls.Single(c => c.Item1 == "InitializeServices");
            Assert.IsType<NullChatViewModel>(menu.Item2[0]);
            Assert.IsType<FriendsListController>(menu.Item2[1]);
        }
    }
}
