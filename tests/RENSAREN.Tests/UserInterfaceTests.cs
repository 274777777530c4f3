/*
 * Runs one lobby, shop, chat, leaderboard or panel scenario per test and asserts the UI state the
 * object under test exposes afterwards. Collaborators are either real client classes or objects
 * from OnlineMatchTests.Auto, whose members answer through lambdas stored in Answers under the
 * member's name (properties as get_X, events as add_X) and whose Calls record the invoked names.
 * Timed behaviour moves forward only through UpdateDispatcher.Update with hand-picked DeltaTime
 * values. LoadoutSlot builds the prefab hierarchy and initialized logic that both loadout slot
 * tests start from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.ChatAndFriends.Client.Api.Implementations;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.DataMining.Interfaces.Scores;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client;
using RENSAREN.Client.Interfaces.Metagameplay.MasterImage;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Metagameplay.MasterImage;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Paging;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using Xunit;

namespace RENSAREN.Tests
{
    public class UserInterfaceTests
    {
        // The lobby's merc slots: every player keeps at least one merc, the slot just clicked
        // stays where the click put it, and the others move to make room.
        [Theory]
        [InlineData(new[] { 1, 1, 1 }, 0, new[] { 1, 1, 2 })]
        [InlineData(new[] { 2, 2 }, 1, new[] { 1, 2 })]
        [InlineData(new[] { 1, 2, 1 }, 2, new[] { 1, 2, 1 })]
        public void SlotAssignmentGivesEveryPlayerAMercAndKeepsTheClickedSlot(int[] assignments, int fixedSlot, int[] expected)
        {
            // The first array lists the players and the second holds one player per merc slot.
            // Traced from the cases: {1,1,1} with slot 0 fixed leaves player 2 without a merc, so
            // a slot other than 0 moves to 2, giving {1,1,2}; {2,2} with slot 1 fixed frees slot 0
            // for player 1, giving {1,2}; {1,2,1} already covers both players and stays unchanged.
            var slots = new SlotAssignmentHelper(new[] { 1, 2 }, assignments);

            // The index passed here names the slot whose value has to survive the reset.
            slots.ResetAssignment(fixedSlot);

            Assert.True(slots.IsValid());
            Assert.Equal(expected, slots.ToArray());
        }

        [Fact]
        public void SlotAssignmentStaysInvalidWhenThereAreFewerMercsThanPlayers()
        {
            var slots = new SlotAssignmentHelper(new[] { 1, 2, 3 }, new[] { 1, 1 });

            // Three players cannot be covered by two slots, so the reset has no valid outcome; the
            // test expects it to leave the slot count at 2 instead of adding or dropping slots.
            slots.ResetAssignment();

            Assert.False(slots.IsValid());
            Assert.Equal(2, slots.ToArray().Length);
        }

        // The loadout shop pages through a list filtered to the items not owned yet; an item that
        // leaves the underlying list leaves the shown page too.
        [Fact]
        public void AnItemRemovedUnderAFilteredListLeavesThePage()
        {
            // Only "skin" starts owned, and that is the item the filter below leaves out.
            var owned = new Dictionary<string, ObservableBool>
            {
                { "ship", new ObservableBool(false) }, { "shell", new ObservableBool(false) }, { "skin", new ObservableBool(true) }
            };
            var items = new ObservableCollection<string>(new List<string> { "ship", "shell", "skin" });
            var page = new PagingViewModel<string>(6);
            // The factory's first lambda maps an item to its ObservableBool and the second decides
            // from that value, so an item stays in the view while it is not owned.
            page.ObservedCollection = new FilteredObservableCollection<string>(items, new ViabilityEvaluationFactory<string>(i => owned[i], o => !o));
            Assert.Equal(new[] { "ship", "shell" }, page.Content);

            // The item is removed from the source collection, not from the filtered one, so the
            // page can only change if the removal passes through the filter to the paging view
            // model.
            items.Remove("ship");

            Assert.Equal(new[] { "shell" }, page.Content);
        }

        // A panel hidden by two screens opens again only when both have shown it; extra shows
        // bank nothing against the next hide.
        [Fact]
        public void ShowHideManagerOpensOnlyWhenEveryHideIsMatchedByAShow()
        {
            // Hides and shows are counted: two OnHide calls need two OnShow calls before the panel
            // opens again.
            var manager = new ShowHideManager(true);
            var seen = new List<bool>();
            manager.IsCurrentlyOpen.ValueChanged += open => seen.Add(open);

            manager.OnHide();
            manager.OnHide();
            // One show against two hides leaves one hide unmatched, so the panel stays closed.
            manager.OnShow();
            Assert.False(manager.IsCurrentlyOpen.Value);

            manager.OnShow();
            Assert.True(manager.IsCurrentlyOpen.Value);

            // The surplus show is not stored as credit: the single hide that follows closes the
            // panel at once.
            manager.OnShow();
            manager.OnHide();
            Assert.False(manager.IsCurrentlyOpen.Value);
            // This only proves that ValueChanged fired when the panel reopened, not how many times
            // it fired.
            Assert.Contains(true, seen);
        }

        // A hover look left half way runs back from where it stood, without jumping to its end
        // first.
        [Fact]
        public void AnAnimationReversedHalfWayRunsBackFromWhereItStood()
        {
            var dispatcher = new RENSAREN.Core.Compability.Timing.UpdateDispatcher();
            var steps = new List<float>();
            // Each step the animator takes reports its progress through steps.Add, so the list
            // records every value the animation passed through.
            var animator = new RelativeTimeAnimator(1f, steps.Add, dispatcher);

            animator.Start(AnimationDirection.Forward);
            dispatcher.Update(new RENSAREN.Core.Compability.Time.DeltaTime(0.25f, 0.25f));
            animator.Start(AnimationDirection.Backward);
            // Traced: forward for 0.25 of the 1-second run reports 0.25, and reversing from there
            // for another 0.25 reports 0. An animator that jumped to its end before turning back
            // would report 0.75 here.
            dispatcher.Update(new RENSAREN.Core.Compability.Time.DeltaTime(0.25f, 0.25f));

            Assert.Equal(new[] { 0.25f, 0f }, steps);
        }

        // The combat UI clears the input history when it goes; a screen that disposes its entry
        // afterwards leaves the history empty and usable.
        [Fact]
        public void AnEntryDisposedAfterTheHistoryWasClearedLeavesItUsable()
        {
            var history = new RENSAREN.Client.UserInterface.UserInputHistory();
            int runs = 0;
            // This entry adds 10 when executed, so any run of it would show in the final count.
            var stale = history.CreateEntry(() => runs += 10, () => true, "LeagueScene.Close");
            history.Clear();

            // The entry is disposed after Clear has already dropped it from the history.
            stale.Dispose();
            history.CreateEntry(() => runs++, () => true, "SurrenderDialog");
            history.ExecuteTopEntry();

            // A count of 1 means only the entry created after Clear ran; 11 would mean the stale
            // entry came back, and 0 would mean its Dispose removed the new one.
            Assert.Equal(1, runs);
        }

        // The survival ladder shows 1..20 as a full page of 20 and offers the next page while the
        // board holds more scores.
        [Fact]
        public void SurvivalLadderShowsAFullPageAndOffersTheNextWhileMoreScoresExist()
        {
            // Forty-five scores tagged for the "survival" board, so a first page of 20 still
            // leaves 25 on the board.
            var board = Enumerable.Range(1, 45).Select(r => new Score(0, Guid.NewGuid().ToString(), 100 - r, r, "survival")).ToList();
            Promise<IEnumerable<Score>> window = null;
            int asked = 0;
            var scores = OnlineMatchTests.Auto.New<IScoreService>();
            ((OnlineMatchTests.Auto)(object)scores).Answers["GetWindow"] = args => { asked = (int)args[2]; return window = new Promise<IEnumerable<Score>>(); };
            var players = OnlineMatchTests.Auto.New<IMasterImageRemoteLookupUtility>();
            ((OnlineMatchTests.Auto)(object)players).Answers["GetDataFor"] = args => new Promise<Dictionary<Guid, IPlayerData>>()
                .Set(((IEnumerable<Guid>)args[0]).ToDictionary(g => g, g => (IPlayerData)new PlayerData("icon", "name", 1000)));
            var ladder = new SurvivalModeLeaderBoardViewModel(new SimpleScoreboardService(scores, "survival"), null, players,
                new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Color());

            ladder.PopulatePage(1, 20, string.Empty);
            // The window is answered with exactly as many scores as were asked for, so the entry
            // count and MoreAvailable both follow from the size the view model requested.
            window.Set(board.Take(asked).ToList());

            Assert.Equal(20, ladder.Entries.Count);
            Assert.True(ladder.MoreAvailable.Value);
        }

        // A chat message whose sender can't be looked up still shows, and so do the messages that
        // came after it.
        [Fact]
        public void AChatMessageWhoseSenderLookupFailsDoesNotHoldBackLaterMessages()
        {
            Guid ann = Guid.NewGuid(), bob = Guid.NewGuid();
            var lookups = new Dictionary<Guid, Promise<IPlayerData>>();
            var players = OnlineMatchTests.Auto.New<IMasterImageRemoteLookupUtility>();
            ((OnlineMatchTests.Auto)(object)players).Answers["GetDataFor"] = args => lookups[(Guid)args[0]] = new Promise<IPlayerData>();
            EventHandler<MessageReceivedEventArgs> receive = null;
            var channel = OnlineMatchTests.Auto.New<IChannel>();
            ((OnlineMatchTests.Auto)(object)channel).Answers["add_MessageReceived"] = args => receive = (EventHandler<MessageReceivedEventArgs>)args[0];
            ((OnlineMatchTests.Auto)(object)channel).Answers["get_Name"] = args => "lobby";
            var session = OnlineMatchTests.Auto.New<ISession>();
            ((OnlineMatchTests.Auto)(object)session).Answers["JoinChannel"] = args => new Promise<IChannel>().Set(channel);
            // JoinChannel returns an already resolved promise, so .Value can read the joined chat
            // view model right away.
            var chat = new ChatViewModel(session, 50, players, null).JoinChannel("lobby").Value;

            receive(channel, new MessageReceivedEventArgs(new TextMessage("hi") { FromUserId = ann }));
            receive(channel, new MessageReceivedEventArgs(new TextMessage("still there?") { FromUserId = bob }));
            // Bob's lookup succeeds first and Ann's fails afterwards, even though Ann's message
            // arrived first.
            lookups[bob].Set(new PlayerData("icon", "Bob", 1000));
            lookups[ann].Set(new Exception("profile service down"));

            // Both texts, in arrival order, show that the failed lookup neither dropped Ann's
            // message nor kept Bob's from appearing.
            Assert.Equal(new[] { "hi", "still there?" }, chat.Messages.Select(m => m.Text));
        }

        // A combat chat bubble goes away by itself once the configured timeout has run out.
        [Fact]
        public void AChatBubbleHidesOnceItsTimeoutHasRunOut()
        {
            var dispatcher = new RENSAREN.Core.Compability.Timing.UpdateDispatcher();
            var config = new RENSAREN.Client.Interfaces.Configuration.UiConfiguration
            {
                ChatBubbleTimeout = 3f, FriendColor = new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Color(), FoeColor = new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Color()
            };
            var bubble = new RENSAREN.Client.UserInterface.ChatBubblePanel.ChatBubblePanelLogic(null);
            bubble.InitializeWithAnchor(null, (s, e) => { });
            // The timeout goes in as an argument here and is also carried by the UiConfiguration
            // inside the context.
            bubble.SetData(new RENSAREN.Client.Interfaces.ViewModels.MetaUI.ChatMessage { Text = "gg", IsOwnMessage = true }, config.ChatBubbleTimeout,
                new RENSAREN.Client.UserInterface.UiContext(dispatcher, config, OnlineMatchTests.Auto.New<RENSAREN.Client.Interfaces.UserInterface.IErrorView>(), null));
            bubble.Show();

            // After 1 second of the 3-second timeout the bubble must still be showing.
            dispatcher.Update(new RENSAREN.Core.Compability.Time.DeltaTime(1f, 1f));
            Assert.True(bubble.Visible);
            // This brings the total to 3.5 seconds, past the 3-second timeout, so the bubble has
            // to be hidden.
            dispatcher.Update(new RENSAREN.Core.Compability.Time.DeltaTime(2.5f, 2.5f));

            Assert.False(bubble.Visible);
        }

        /// <summary>
        /// Builds the slot panel logic from the asset's "LoadoutSlotPanel" prefab after giving that
        /// prefab a UIPanel and the named parts: EnabledGroup under ScaleGroup, and Icon under
        /// ScaleGroup/ContentGroup. Every connector's Name equals its GameObject's name. The logic
        /// is initialized with a null anchor and a handler that does nothing, and both loadout
        /// tests call SetData on the result.
        /// </summary>
        private static RENSAREN.Client.UserInterface.LoadoutSlotPanel.LoadoutSlotPanelLogic LoadoutSlot()
        {
            // The slot's art, as far as its code reads it: the panel, the add button's group and
            // the icon.
            var art = UnityEngine.AssetBundle.LoadFromMemory(new byte[] { 1 });
            var prefab = (UnityEngine.GameObject)art.LoadAsset("LoadoutSlotPanel");
            prefab.AddComponent<UIPanel>();
            prefab.AddComponent<Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.PanelLogicConnectionComponent>().Name = "LoadoutSlotPanel";
            var scaleGroup = new UnityEngine.GameObject("ScaleGroup");
            scaleGroup.transform.parent = prefab.transform;
            var enabledGroup = new UnityEngine.GameObject("EnabledGroup");
            enabledGroup.transform.parent = scaleGroup.transform;
            enabledGroup.AddComponent<Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.GameObjectLogicConnectionComponent>().Name = "EnabledGroup";
            var contentGroup = new UnityEngine.GameObject("ContentGroup");
            contentGroup.transform.parent = scaleGroup.transform;
            var icon = new UnityEngine.GameObject("Icon", typeof(UITexture));
            icon.transform.parent = contentGroup.transform;
            icon.AddComponent<Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.SimpleTextureLogicConnectionComponent>().Name = "Icon";
            var slot = new RENSAREN.Client.UserInterface.LoadoutSlotPanel.LoadoutSlotPanelLogic(art);
            slot.InitializeWithAnchor(null, (s, e) => { });
            return slot;
        }

        // An item picked while it has no current skin still hides the slot's add button once the
        // player turns to a skin they don't own.
        [Fact]
        public void ALoadoutSlotHidesItsAddButtonForAnUnownedSkinOfAnItemPickedWithoutSkin()
        {
            // The item's CurrentSkin starts empty and stays the same observable instance, so a
            // later assignment to it reaches a slot that is already showing the item.
            var slot = LoadoutSlot();
            var skin = OnlineMatchTests.Auto.New<ISkinContentViewModel>();
            ((OnlineMatchTests.Auto)(object)skin).Answers["get_IsOwned"] = args => new ObservableBool(false);
            var currentSkin = new RENSAREN.Client.UserInterface.Observables.ObservableSkinContentViewModel();
            var item = OnlineMatchTests.Auto.New<ISkinnableContentViewModel>();
            ((OnlineMatchTests.Auto)(object)item).Answers["get_CurrentSkin"] = args => currentSkin;
            ((OnlineMatchTests.Auto)(object)item).Answers["get_IsAvailableForLoadout"] = args => new ObservableBool(true);
            ((OnlineMatchTests.Auto)(object)item).Answers["get_AllInLoadout"] = args => new ObservableBool(false);
            var selected = new RENSAREN.Client.UserInterface.Observables.ObservableContentViewModel();
            // No loadout service is passed because this test never clicks the button.
            slot.SetData(null, new RENSAREN.Client.UserInterface.ViewModels.MetaUI.Loadout.LoadoutSlotViewModel(new RENSAREN.Client.UserInterface.Observables.ObservableContentViewModel()),
                selected, typeof(ISkinnableContentViewModel), new RENSAREN.Client.UserInterface.UiContext(new RENSAREN.Core.Compability.Timing.UpdateDispatcher(),
                    new RENSAREN.Client.Interfaces.Configuration.UiConfiguration(), OnlineMatchTests.Auto.New<RENSAREN.Client.Interfaces.UserInterface.IErrorView>(), null));

            // Selecting an item that is available and not yet fully in the loadout shows the add
            // button.
            selected.Value = item;
            Assert.True(slot.EnabledGroup.Visible);
            // The item itself stays selected; only its current skin changes, to one that the
            // get_IsOwned answer marks as not owned.
            currentSkin.Value = skin;

            Assert.False(slot.EnabledGroup.Visible);
        }

        // Adding an item that has no current skin puts the item into the loadout and sends no skin.
        [Fact]
        public void ALoadoutSlotAddsAnItemWithoutCurrentSkinAndSendsNoSkin()
        {
            var slot = LoadoutSlot();
            var item = OnlineMatchTests.Auto.New<ISkinnableContentViewModel>();
            ((OnlineMatchTests.Auto)(object)item).Answers["get_GameLogicId"] = args => 7UL;
            ((OnlineMatchTests.Auto)(object)item).Answers["get_CurrentSkin"] = args => new RENSAREN.Client.UserInterface.Observables.ObservableSkinContentViewModel();
            ((OnlineMatchTests.Auto)(object)item).Answers["get_IsAvailableForLoadout"] = args => new ObservableBool(true);
            ((OnlineMatchTests.Auto)(object)item).Answers["get_AllInLoadout"] = args => new ObservableBool(false);
            ((OnlineMatchTests.Auto)(object)item).Answers["get_HasBeenSeen"] = args => new ObservableBool(true);
            var meta = OnlineMatchTests.Auto.New<RENSAREN.ServerClientCommons.Interfaces.Metagameplay.IMetaGameplayController>();
            var selected = new RENSAREN.Client.UserInterface.Observables.ObservableContentViewModel();
            var entry = new RENSAREN.Client.UserInterface.Observables.ObservableContentViewModel();
            slot.SetData(new RENSAREN.Client.Metagameplay.LoadoutManagment.CharacterLoadoutManagmentService(meta),
                new RENSAREN.Client.UserInterface.ViewModels.MetaUI.Loadout.LoadoutSlotViewModel(entry), selected, typeof(ISkinnableContentViewModel),
                new RENSAREN.Client.UserInterface.UiContext(new RENSAREN.Core.Compability.Timing.UpdateDispatcher(),
                    new RENSAREN.Client.Interfaces.Configuration.UiConfiguration(), OnlineMatchTests.Auto.New<RENSAREN.Client.Interfaces.UserInterface.IErrorView>(), null));
            selected.Value = item;
            Assert.True(slot.EnabledGroup.Visible);

            ((Dalvevio.Unity.Interfaces.LogicConnection.ILogicConnector)slot.Button).InvokeOnMouseClick(UnityEngine.Vector2.zero);

            // The loadout entry passed into the slot view model now holds the clicked item.
            Assert.Same(item, entry.Value);
            // Exactly one call, AddCharacterToLoadout, shows that an item with an empty
            // CurrentSkin is added with no skin call.
            Assert.Equal(new[] { "AddCharacterToLoadout" }, ((OnlineMatchTests.Auto)(object)meta).Calls.Select(c => c.Item1));
        }

        // On a touch device a finished tap toggles the debug console.
        [Fact]
        public void AFinishedTapTogglesTheConsoleOnATouchDevice()
        {
            var finger = OnlineMatchTests.Auto.New<RENSAREN.UnityCommons.Interfaces.Input.Gesture.IOneFingerGestureMetrics>();
            ((OnlineMatchTests.Auto)(object)finger).Answers["get_InputEnded"] = args => true;
            var tap = new RENSAREN.UnityCommons.Input.Gesture.OneFingerTapHandler(finger, 0.5f, 10f);
            // Only the gesture controller, holding this single tap handler, is given; the other
            // two inputs are null.
            var input = new RENSAREN.UnityCommons.Input.InputController(null, null,
                new RENSAREN.UnityCommons.Input.Gesture.GestureInputController(null, new RENSAREN.UnityCommons.Interfaces.Input.Gesture.IGestureHandler[] { tap }));
            int toggles = 0;
            // The mapping is never stored; the test keeps only its OnToggleConsole subscription.
            new RENSAREN.Client.UserInterface.MobileConsoleInputMapping(input).OnToggleConsole += (sender, args) => toggles++;

            tap.Update(0.1f);
            // Cancelling after the tap finished must not trigger or undo the toggle, so the count
            // stays at exactly 1.
            tap.Cancel();

            Assert.Equal(1, toggles);
        }
    }
}
