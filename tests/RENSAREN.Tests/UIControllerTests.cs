/*
 * Tests client UI controllers, input modes and view models. Each test builds the object under test
 * from fakes, then checks what the fakes recorded or what the object exposes. A fake's Answers
 * entry is keyed by member name: getters as "get_X", event subscriptions as "add_X". Its Calls
 * list names the members that were called. Battle builds the battle selection and recording input
 * manager shared by the two skill-mode theories. Panel builds the smallest world map panel that
 * WorldMapNodeUIController is given here. Tests that load UI prefabs from Resources attach
 * Codify.CodeAccess to them and unload them again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UIController.BattleUI;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UIController.MenuUI;
using RENSAREN.Client.UIController.WorldMapUI;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Input.Utility;
using UnityEngine;
using Xunit;
using static RENSAREN.Client.UserInterface.WorldMapUIView;
using static RENSAREN.Tests.ClientCommandsTests;

namespace RENSAREN.Tests
{
    /// <summary>
    /// Sits in the "Engine" collection, so xUnit runs it one test at a time with the other classes
    /// of that collection, which share GameObjects, Resources and log callbacks.
    /// </summary>
    [Collection("Engine")]
    public class UIControllerTests
    {
        /// <summary>A battle selection whose active skill is `skill`; the pushed input maps land in `pushed`.</summary>
        private static (Fake<ISelection> selection, Fake<IInputManager> input) Battle(SkillDefinition skill, List<string> pushed, IGenericVisualEntity hoveredTarget = null)
        {
            var activeSkill = Fake<IActiveSkill>.Create();
            activeSkill.Answers["get_Skill"] = a => skill;
            // The hovered target becomes a key with a null result, so it appears among the active
            // skill's successful targets. Without a hoveredTarget the dictionary stays empty.
            var successful = new Dictionary<IGenericVisualEntity, ActivityEvaluationResult>();
            if (hoveredTarget != null) successful[hoveredTarget] = null;
            activeSkill.Answers["get_SuccessfullTargets"] = a => successful;
            var activeEntity = Fake<IActiveEntity>.Create();
            activeEntity.Answers["get_ActiveSkill"] = a => activeSkill.Object;
            var hovered = Fake<ISelectedEntity>.Create();
            hovered.Answers["get_VisualEntity"] = a => hoveredTarget;
            var selection = Fake<ISelection>.Create();
            selection.Answers["get_ActiveEntity"] = a => activeEntity.Object;
            selection.Answers["get_CurrentTarget"] = a => Fake<ISelectedTarget>.Create().Object;
            selection.Answers["get_HoveredEntity"] = a => hovered.Object;
            var input = Fake<IInputManager>.Create();
            // Records each pushed map's name in push order, then hands back an InputMapObject over
            // the same maps as PushMap's result.
            input.Answers["PushMap"] = a =>
            {
                var maps = (InputMap[])a[0];
                pushed.AddRange(maps.Select(m => m.Name));
                return new InputMapObject(maps);
            };
            return (selection, input);
        }

        /// <summary>
        /// Rows: SelfSelection pushes its map and shows the cursor. SelectFriendly pushes its map
        /// and hides the cursor. ConfirmInstant pushes no map but still shows the cursor.
        /// </summary>
        [Theory]
        [InlineData(SkillMode.SelfSelection, "BattleSkillModeSelfSelection", true)]
        [InlineData(SkillMode.SelectFriendly, "BattleSkillModeFriendly", false)]
        [InlineData(SkillMode.ConfirmInstant, null, true)]
        public void EachSkillModePushesItsInputMapAndHidesTheCursorOnlyWhereTargetsAreCycled(SkillMode mode, string map, bool cursorVisible)
        {
            var pushed = new List<string>();
            var (selection, input) = Battle(new SkillDefinition(), pushed);
            // Starts as null, so the assertion also fails when SetSimulatedCursorVisible is never
            // called.
            bool? cursor = null;
            input.Answers["SetSimulatedCursorVisible"] = a => { cursor = (bool)a[0]; return null; };
            var modus = new SkillModus(Fake<IInputController>.Create().Object, Fake<IGridPicker>.Create().Object, input.Object);
            modus.Init(selection.Object);

            modus.Push(mode);

            // A null map row expects an empty list, meaning no map was pushed at all.
            Assert.Equal(map == null ? new string[0] : new[] { map }, pushed);
            Assert.Equal(cursorVisible, cursor);
        }

        /// <summary>
        /// Undefined: the click picks at once, pushes nothing and selects no skill. Attack: no
        /// pick, its skill-mode map is pushed and SelectSkill is called.
        /// </summary>
        [Theory]
        [InlineData(SkillMode.Undefined, true, new string[0])]
        [InlineData(SkillMode.Attack, false, new[] { "BattleSkillModeAttack" })]
        public void AClickOnAModelessSkillConfirmsAtOnceWhileAnAttackOnlyEntersItsSkillMode(SkillMode mode, bool picked, string[] maps)
        {
            var pushed = new List<string>();
            var enemy = Fake<IGenericVisualEntity>.Create().Object;
            var (selection, input) = Battle(new SkillDefinition { SkillMode = mode }, pushed, enemy);
            IMouseButtonController button = null;
            var behavior = Fake<IMouseInputBehavior>.Create();
            // Captures the mouse button controller that the confirmation adds during Init, so the
            // test can step it frame by frame.
            behavior.Answers["AddButton"] = a => { button = (IMouseButtonController)a[0]; return null; };
            var mouse = Fake<IMouseInputController>.Create();
            mouse.Answers["get_MouseInputBehavior"] = a => behavior.Object;
            var wrapper = Fake<IInputUnityFunctionWrapper>.Create().Object;
            var controller = Fake<IInputController>.Create();
            controller.Answers["get_Mouse"] = a => mouse.Object;
            controller.Answers["get_InputUnityFunctionWrapper"] = a => wrapper;
            var picker = Fake<IGridPicker>.Create();
            var confirmation = new TwoWaySkillConfirmation(input.Object, controller.Object, picker.Object, Fake<IEventSystem>.Create().Object);
            confirmation.Init(selection.Object);

            // One click without moving: the button goes down in one frame and up in the next.
            foreach (bool down in new[] { true, false })
            {
                // Frame one answers down and held with true and up with false. Frame two answers
                // the reverse, making one click in place.
                input.Answers["GetButtonDown"] = input.Answers["GetButton"] = a => down;
                input.Answers["GetButtonUp"] = a => !down;
                ((MouseButtonController)button).ProcessMouseClicks(0.02f, wrapper);
            }

            // The three assertions pair up: with picked, PickAt is called and SelectSkill is not.
            // Without it, the reverse holds and the attack map is pushed.
            Assert.Equal(picked, picker.Calls.Contains("PickAt"));
            Assert.Equal(maps, pushed);
            Assert.Equal(!picked, selection.Calls.Contains("SelectSkill"));
        }

        [Fact]
        public void TheSwitchToMeleeInputDeselectsTheItemOfTheActiveAgent()
        {
            // The active agent. The same object must come back as the activity's first and third
            // argument.
            var agent = new Entity(5);
            var activeEntity = Fake<IActiveEntity>.Create();
            activeEntity.Answers["get_Entity"] = a => agent;
            var commands = Fake<IMissionCommands>.Create();
            var activated = new List<object[]>();
            commands.Answers["ActivateSkill"] = a => { activated.Add(a); return null; };
            var selection = Fake<ISelection>.Create();
            selection.Answers["get_ActiveEntity"] = a => activeEntity.Object;
            selection.Answers["get_MissionCommands"] = a => commands.Object;
            var input = Fake<IInputManager>.Create();
            var actions = new List<InputActionDelegate>();
            // Collects every InputActionDelegate registered with the input manager, so one can be
            // fired by its action id.
            input.Answers["Register"] = a => { actions.AddRange((InputActionDelegate[])a[0]); return null; };
            var gameworld = new GameworldInstance { VisualizationPublisher = new VisualizationPublisher(), MetaSystemsContext = new MetaSystemsContext() };
            // Only the registrations made in the constructor matter; the instance is not kept.
            new InventoryInput(gameworld, Fake<IInventoryUiManager>.Create().Object, input.Object, selection.Object, null, Fake<IMissionViewModel>.Create().Object);

            // Single throws unless exactly one registered delegate carries the melee-switch id.
            // Its callback gets null.
            actions.Single(d => d.RewiredActionId == RewiredConsts.Action.InventoryGeneral_SwitchWeaponToMelee1).Callback(null);

            var call = Assert.Single(activated);
            // Checks arguments 0, 1 and 3 of the one ActivateSkill call: the DeselectCurrentItem
            // id, then the agent twice. Argument 2 is not checked.
            Assert.Equal(new object[] { GameLogicIDs.Activities.DeselectCurrentItem, agent, agent }, new[] { call[0], call[1], call[3] });
        }

        // A click on the skill that is already selected turns its group off and tells the
        // skill's own deselect listeners (the world map resets to the default skill on it).
        [Fact]
        public void ClickingTheSelectedToggleTurnsItsGroupOff()
        {
            var handlers = new GameObject("Skill").AddComponent<Dalvevio.Unity.UnityUI.UIEventHandlers>();
            var toggle = new RENSAREN.Client.UIController.Controls.ToggleControl(new RENSAREN.Client.UIController.Controls.ToggleGroupHandler(), handlers, null);
            int deselectedSelf = 0;
            toggle.OnDeselectedSelf += () => deselectedSelf++;
            // Selected first, so the click lands on a toggle that is already on.
            toggle.Select();

            // A left-button click delivered straight to the handlers component, with no event
            // system behind it.
            handlers.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null) { button = UnityEngine.EventSystems.PointerEventData.InputButton.Left });

            Assert.False(toggle.IsSelected);
            // The deselect listener heard the click exactly once.
            Assert.Equal(1, deselectedSelf);
        }

        // The character selection opened with the keyboard while no character is offered leaves
        // the focus empty.
        [Fact]
        public void TheCharacterSelectionOpensWithTheKeyboardWhenNoCharacterIsOffered()
        {
            // Components are added to the loaded prefab objects themselves. The finally block
            // unloads them again.
            var prefabs = new[] { "UI/MainMenu/CharacterSelection", "UI/MainMenu/CharacterDetails" }.Select(Resources.Load<GameObject>).ToList();
            // Created so its currentSelectedGameObject can be read after Show, and destroyed in
            // finally.
            var eventSystem = new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
            try
            {
                prefabs.ForEach(p => p.AddComponent<Codify.CodeAccess>());
                var viewModel = Fake<ICharacterSelectionViewModel>.Create();
                viewModel.Answers["get_CanConfirm"] = a => new ObservableBool();
                // An empty list of offered agents, the case under test.
                viewModel.Answers["get_AvailableAgents"] = a => new ObservableCollection<ICharacterSelectionAgentViewModel>(new List<ICharacterSelectionAgentViewModel>());
                viewModel.Answers["get_CurrentSelectedAgent"] = a => new ObservableVariable<ICharacterSelectionAgentViewModel>();
                var input = Fake<IInputManager>.Create();
                // Keyboard as the last active controller type makes Show take its keyboard focus
                // path.
                input.Answers["GetLastActiveControllerType"] = a => InputType.Keyboard;
                var controller = new CharacterSelectionUIController(new CharacterSelectionView(), viewModel.Object, input.Object, null);

                controller.Show(true);

                Assert.Null(eventSystem.currentSelectedGameObject);
            }
            finally
            {
                prefabs.ForEach(Resources.UnloadAsset);
                UnityEngine.Object.DestroyImmediate(eventSystem.gameObject);
            }
        }

        // A button greyed out by its panel's logic: the enabled binding (what the button's state
        // animations follow) hears every change, and the element's disable listeners hear it too.
        [Fact]
        public void DisablingAnElementTellsItsEnabledBindingAndItsDisableListeners()
        {
            var button = new LogicGameObject(null, "/Panel/Button");
            button.ConnectorComponent = new GameObject("Button").AddComponent<GameObjectLogicConnectionComponent>();
            var enabled = new List<bool>();
            var bindings = new BindingRepository();
            // The binding's callback appends every enabled value it is given.
            bindings.Enabled(button, enabled.Add);
            bindings.Initialize();
            int disabled = 0;
            button.OnDisabled += (element, args) => disabled++;

            button.IsEnabled = false;
            button.IsEnabled = true;

            // Three values for two changes: the first true arrives before either change, during
            // binding setup. It is followed by false, then true.
            Assert.Equal(new[] { true, false, true }, enabled);
            // Only the change to false reaches the disable listeners.
            Assert.Equal(1, disabled);
        }

        // The load panel lists a save that was played for a day and more with all its hours.
        [Fact]
        public void ASavegameEntryShowsAPlayTimeOfMoreThanADayInWholeHours()
        {
            var prefabs = new[] { "UI/MainMenu/SavegamePanel", "UI/MainMenu/SavegameEntryPanel", "UI/Combat/InputActionInfoPanel" }.Select(Resources.Load<GameObject>).ToList();
            try
            {
                prefabs.ForEach(p => p.AddComponent<Codify.CodeAccess>());
                var savegames = new ObservableCollection<SavegameBrief>(new List<SavegameBrief>());
                var viewModel = Fake<ISavegamePanelViewModel>.Create();
                viewModel.Answers["get_Savegames"] = a => savegames;
                viewModel.Answers["get_AllSaveGamesAdded"] = a => new ObservableVariable<bool>(false);
                var panel = new SavegamePanelView();
                // A real InputManager built with 1 and a fake coroutine service.
                new SavegamePanelController(Fake<IUnityUIManager>.Create().Object, new InputManager(1, Fake<RENSAREN.UnityCommons.ICoroutineService>.Create().Object),
                    panel, viewModel.Object, "MainMenu.LoadGame", null, null);

                // One day, 2 hours and 5 minutes: 24 + 2 = 26 whole hours, so the entry shows "26h
                // 5m" with no day part.
                savegames.Add(new SavegameBrief { SavegamePath = "save1", PlayTime = new TimeSpan(1, 2, 5, 0) });

                // The entry built for the added save is the first child of the panel's content
                // group.
                Assert.Equal("26h 5m", new SavegameEntryPanelView(panel.ContentGroup.GetChild(0).gameObject).Playtime.Text);
            }
            finally { prefabs.ForEach(Resources.UnloadAsset); }
        }

        // A skill of the player's own ship that can be activated shows as usable as soon as the
        // combat UI builds it, before any turn or input message arrives.
        [Fact]
        public void AnOwnActivatableSkillStartsEnabled()
        {
            var dryrunner = Fake<RENSAREN.ServerClientCommons.Interfaces.Gameworld.IActivityDryrunner>.Create();
            // Every activatability check answers true.
            dryrunner.Answers["IsSkillActivatable"] = a => true;
            var staticData = Fake<RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.ISkillData>.Create().Object;
            var runtimeData = new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.RuntimeSkillData(staticData, new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.ActivityPresentationData(), dryrunner.Object, 0);
            var skill = new RENSAREN.Client.UserInterface.ViewModels.CombatUI.SkillViewModel(staticData, runtimeData, (r, s) => { }, true, 4,
                Fake<RENSAREN.Client.Interfaces.Visualization.Agents.ITurnSlots>.Create().Object, new RENSAREN.Client.UserInterface.Observables.ObservableRuntimeSkillData());
            try
            {
                // Read right after construction, before any turn or input message. The finally
                // block disposes the view model.
                Assert.True(skill.IsEnabled.Value);
            }
            finally { skill.Dispose(); }
        }

        /// <summary>
        /// Builds a root with MapNodesGroup, Routes nested under it, and WorldAgentGroup, each
        /// carrying Codify.CodeAccess. Each child is named after the last segment of its path.
        /// </summary>
        private static WorldMapPanelView Panel()
        {
            var root = new GameObject("WorldMapPanel");
            root.AddComponent<Codify.CodeAccess>();
            foreach (var path in new[] { "MapNodesGroup", "MapNodesGroup/Routes", "WorldAgentGroup" })
            {
                var part = new GameObject(path.Split('/').Last());
                // Routes finds its parent by name under the root, so MapNodesGroup must come
                // before it in the array.
                part.transform.SetParent(path.Contains("/") ? root.transform.Find("MapNodesGroup") : root.transform, false);
                part.AddComponent<Codify.CodeAccess>();
            }
            return new WorldMapPanelView(root);
        }

        /// <summary>
        /// Rows: 1 action left ends nothing. 0.9 in single player sends EndTurn but runs no
        /// callback. 0 in multiplayer sends no EndTurn and runs the callback instead.
        /// </summary>
        [Theory]
        [InlineData(1f, false, false, false)]
        [InlineData(0.9f, false, true, false)]
        [InlineData(0f, true, false, true)]
        public void AWorldMapActionThatSpendsTheLastStandardActionEndsTheTurn(float standardActions, bool multiplayer, bool endTurnSent, bool callbackRun)
        {
            var viewModel = Fake<IWorldMapViewModel>.Create();
            Action actionEnd = null;
            // Keeps the handler the controller subscribes to action end, so the test can raise it
            // once.
            viewModel.Answers["add_OnActionEndEvent"] = a => { actionEnd += (Action)a[0]; return null; };
            var commands = Fake<IMissionCommands>.Create();
            var ended = new List<object[]>();
            commands.Answers["EndTurn"] = a => { ended.Add(a); return null; };
            var multiplayerManager = Fake<IMultiplayerManager>.Create();
            multiplayerManager.Answers["get_IsMultiplayerGame"] = a => multiplayer;
            var player = new Entity(3);
            var status = new StatusValueContainer();
            // The player's StandardActions status value is set to the row's number.
            status.Add(new StatusValue(GameLogicIDs.AgentStatusValues.StandardActions, standardActions));
            player.AddComponent(status);
            bool callback = false;
            var controller = new WorldMapNodeUIController(Fake<IGameworldInstance>.Create().Object, viewModel.Object, commands.Object, Panel(), player, multiplayerManager.Object, () => callback = true);

            actionEnd();

            // Holds in every row: the controller stays interactable after the action ends.
            Assert.True(controller.IsInteractable);
            Assert.Equal(endTurnSent ? 1 : 0, ended.Count);
            // EndTurn receives the EndTeamTurn activity id and the player entity.
            if (endTurnSent) Assert.Equal(new object[] { GameLogicIDs.Activities.EndTeamTurn, player }, ended[0]);
            Assert.Equal(callbackRun, callback);
        }
    }
}
