using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;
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
        // the adapter raises the mission with the players read from the configuration.
        private static (MissionInstanceReceivedEventArgs, MissionInfo, GameworldCommunicationObject) AcceptMatchStart()
        {
            var configuration = new MatchConfiguration { Mapname = "Level01" };
            configuration.Teams.Add(new Team(new AIControlledPlayer { ID = 7, Name = "Bot", MatchType = MatchType.VsArtificialIntelligence }) { ID = 0 });
            configuration.Teams.Add(new Team(new HumanPlayer { ID = 3, Name = "Me", AccountHash = OwnAccount, MatchType = MatchType.VsArtificialIntelligence }) { ID = 1 });

            MissionInfo created = default(MissionInfo);
            var containment = MissionFlowTests.Fake<IAPlayContainment>.New();
            containment.Handle = (name, args) => { if (name == nameof(IAPlayContainment.CreateMissionCommunicationAdapter)) created = (MissionInfo)args[0]; return null; };
            // As the connection creates it when the server sends it (__MetaGameplayCommunicationObject.readFromStream).
            APlayInitializer.SetInitializer(new LoadedMetaGameplayObject());
            var meta = new MetaGameplayCommunicationObject(containment.Obj, null);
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

        // When the chat can't connect the menu goes on with the null chat: the friends list and
        // the challenges stand on its session (MetaController.OnChatInitializeError,
        // MetaUserinterfaceController.CreateMainMenu), the meta channel it joins has nobody in it,
        // and a friend request waits for an answer that doesn't come.
        [Fact]
        public void WithoutChatTheMenuStandsOnTheNullChatsSession()
        {
            IChatViewModel chat = new NullChatViewModel();
            var friends = new FriendsListController(chat.Session, 20);
            var challenges = new ChallengeController(chat.Session, null, new ChallengeRequestFactory(chat.Session, 30f), 5);
            var friendsView = new FriendsListViewModel(friends, chat.JoinChannel("MetaGameplay").Value);
            var friendship = new FriendshipViewModel(Guid.NewGuid(), friends, null, false, null, null);

            friendship.ChangeState();

            Assert.Equal(FriendshipState.Transition, friendship.State.Value);
            Assert.Equal(0, friendsView.ChallengableFriendCount.Value);
            Assert.Equal(0, challenges.IncomingRequestCount.Value);
        }
    }
}
