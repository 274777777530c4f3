/*
 * Runs the world-map screen's user interface. It finds the scene cameras, builds the UI
 * controllers, groups them into states on a stack-based state machine, and turns input actions and
 * game events into pushes and pops of those states. The constructor binds view-model properties.
 * The UI and its states are only built once those bindings have reported both the player's visual
 * agent and the visual node it stands on. Once built, each change of the current state runs
 * UpdateGamePlayActive, which tells the multiplayer manager whether gameplay is active. Dispose
 * removes the event subscriptions and the audio state set up at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Audio;
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using static Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Tutorial;
using RENSAREN.Client.UIController.BattleUI;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.UIController.BattleUI.States;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UIController.Skillbar;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UIController.Tooltip;
using RENSAREN.Client.UIController.WorldMapUI.RebelSkills;
using RENSAREN.Client.UIController.WorldMapUI.RestingSkills;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Paperdolls;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Scene = UnityEngine.SceneManagement.Scene;
using Vector3 = UnityEngine.Vector3;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using RENSAREN.Client.UserInterface.ViewModels;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;

namespace RENSAREN.Client.UIController.WorldMapUI
{
	/// <summary>
	/// World-map scene controller on top of the inventory scene base. It listens for turn,
	/// dialogue, multiplayer readiness, options-menu and partner-loss events, and each handler
	/// pushes or pops a matching state. Because the states are plain fields compared by reference,
	/// checks such as "is the current state mStateOptions" decide which pops are allowed.
	/// </summary>
	[IgnoreForCoverage]
	public class WorldMapUIScene : AnInventoryUIScene, IWorldMapStateController, IEventListener<ActionsRefilledEvent>,
		IEventListener<DialogueStartEvent>, IEventListener<DialogueEndEvent>, IEventListener<AllPlayerReadyEvent>,
		IEventListener<WaitForAllPlayerEvent>, IEventListener<OptionsMenuEvent>, IEventListener<MultiplayerPartnerLost>
	{
		/// <summary>
		/// The gameworld entity whose WorldMapAgentComponent is flagged as the player, resolved
		/// once in the constructor and used to find the player's visual agent and node.
		/// </summary>
		private readonly Entity mPlayerWorldMapEntity;
		private readonly Scene mScene;
		/// <summary>
		/// Given the node graph object, the agent root and the node UI camera in the constructor,
		/// and later used to show or hide visual nodes.
		/// </summary>
		private readonly IVisualNodeManager mVisualNodeManager;
		private readonly IAudioEngine mAudioEngine;
		private readonly ISettingsViewModel mSettingsViewModel;
		/// <summary>
		/// Copied from the base configuration; when set, InitUiController also builds the developer
		/// skill bar.
		/// </summary>
		private readonly bool mDebugMode;
		private readonly WorldMapUIView mWorldMapUI;
		private readonly IWorldMapViewModel mWorldMapViewModel;
		private readonly IInteractionServices mInteractionServices;
		/// <summary>
		/// Set only if a camera tagged MainCamera with the object name "Main Camera" exists; it is
		/// enabled while resting.
		/// </summary>
		private readonly Camera mRestingCamera;
		/// <summary>
		/// Renders the node overlays; falls back to Camera.main when no object is tagged
		/// WorldMapCamera.
		/// </summary>
		private readonly Camera mNodeUICamera;
		/// <summary>
		/// Holds every view-model binding made by this scene so that Dispose can release them
		/// together.
		/// </summary>
		private BindingRepository mBindingRepository;
		private EndRestingUIController mEndRestingUiController;
		private EndTurnUIController mEndTurnUiController;
		private MercenaryTeamInventoryUIController mMercenaryTeamInventoryUIController;
		private WorldMapNodeUIController mNodeUiController;
		/// <summary>
		/// Stays null until the visual agent of mPlayerWorldMapEntity is reported; TryCreateUi
		/// waits for it.
		/// </summary>
		private IVisualMetaAgentEntity mPlayerVisualEntity;
		/// <summary>
		/// Stays null until the visual node under the player's graph position is reported;
		/// TryCreateUi waits for it.
		/// </summary>
		private IVisualWorldMapNodeEntity mPlayerVisualNode;
		private WorldMapRestingButtonUiController mRestingButtonUiController;
		/// <summary>
		/// The UI layer the skill bar panel sat in when the UI was built; CloseInventory moves the
		/// panel back into it after OpenInventory has moved it into the resting layer.
		/// </summary>
		private IPrivivioUILayer mSkillPanelOriginalUiLayer;
		private SkillbarUIController mDevSkillBarUIController;
		private SquadPanelUIController mSquadPanelUiController;
		private WorldMapUIStateMap mStateMap;
		private WorldMapUIStateEnemyTurn mStateEnemyTurn;
		private WorldMapUIStateOptions mStateOptions;
		/// <summary>
		/// Options state used when another player opened the menu; unlike mStateOptions it shows
		/// the menu bar and the wait-for-players panel instead of the options controller.
		/// </summary>
		private WorldMapUIStateOptions mStateOptionsOtherPlayer;
		private WorldMapUIStateResting mStateResting;
		private TurnIndicatorUIController mTurnIndicatorUiController;
		private RebelSquadPanelUIController mRebelSquadPanelUIController;
		private NodeInformationPanelUIController mNodeInformationPanelUIController;
		private MenuBarUiController mMenuBarUiController;
		private RestingSkillUIController mRestingSkillUIController;
		private WorldMapUIStateRebels mStateRebels;

		private EndWorldMapRebelsButtonUIController mEndRebelsUiController;
		private MetaSkillTargetSelectionUIController mMetaSkillTargetSelectionUIController;
		private TooltipUiController mWorldMapTooltipUIController;
		private RestingStateController mRestingStateController;
		/// <summary>
		/// State pushed while the selection reports busy on a player-controlled turn; it shows only
		/// the node UI.
		/// </summary>
		private WorldMapUIState mStateIsBusy;
		private RebelSkillUiController mRebelSkillUiController;
		private WorldMapGlyphUpdater mGlyphUpdater;
		private BattleWaitForAllPlayerController mBattleWaitForAllPlayerController;
		private BattleUIState mStateWaitForAllPlayer;
		private BattleUIStateDialogueScope mStateDialogueScope;
		/// <summary>
		/// Set at the end of Bind, so cinematic and tutorial callbacks that arrive before that,
		/// including any during Initialize, are ignored.
		/// </summary>
		private bool mBindingsInitialized;
		private bool mInCinematicState;
		private Camera mWorldMapCamera;
		/// <summary>
		/// Handle of the busy input map pushed in OnIsBusyChanged; null whenever no busy map is on
		/// the input stack, which keeps it from being popped twice.
		/// </summary>
		private InputMapObject mIsBusyInputMap;
		/// <summary>
		/// State that was current at the previous UpdateGamePlayActive call; used to detect the
		/// change from options to busy.
		/// </summary>
		private IUserInterfaceState mPreviousState;
		private bool mOldIsActive;
		private bool mTutorialWindowOpen;
		/// <summary>
		/// Forces the next UpdateGamePlayActive call to report inactive; that call then resets it
		/// to false.
		/// </summary>
		private bool mLevelAboutToStart;
		private ICampaignLayer mCampaignLayer;

		public WorldMapUIScene(IWorldMapViewModel worldMapViewModel, IInteractionServices interactionServices,
			Scene scene, IVisualNodeManager visualNodeManager, IGameworldInstance gameworldInstance,
			IInventoryUiManager inventoryManager, IInputManager inputManager, IMultiplayerManager multiplayerManager,
			IPlatform platform, IAudioEngine audioEngine, IBattleAudioManager audioManager, IPaperdollManager paperdollManager, BaseConfiguration baseConfiguration,
			ISettingsViewModel settingsViewModel, ICampaignLayer campaignLayer) : base(worldMapViewModel.Selection, gameworldInstance, inventoryManager,
			worldMapViewModel.CampaignViewModel, interactionServices.VisualEntityRegistry, inputManager, multiplayerManager,
			platform, interactionServices.MainCameraController.InputController,
			interactionServices.MainCameraController, audioManager, paperdollManager, baseConfiguration, settingsViewModel)
		{
			// The base constructor has already received the selection, campaign view model,
			// registry and camera controller taken from the view model and interaction services.
			mScene = scene;
			mVisualNodeManager = visualNodeManager;
			mAudioEngine = audioEngine;
			mSettingsViewModel = settingsViewModel;
			mDebugMode = baseConfiguration.DebugMode;

			mGameworldInstance = gameworldInstance;
			mWorldMapViewModel = worldMapViewModel;
			// These handlers are removed again in Dispose; without the removal the view model
			// would keep calling into a disposed scene.
			mWorldMapViewModel.OnStartRestingEvent += OnStartResting;
			mWorldMapViewModel.OnEndRestingEvent += OnEndResting;
			mCampaignLayer = campaignLayer;
			mWorldMapUI = new WorldMapUIView(mScene);

			// Both the resting camera and the world-map camera are tagged MainCamera, so they are
			// told apart by object name.
			var worldMapCameras = GameObject.FindGameObjectsWithTag("MainCamera");

			var camera = worldMapCameras.FirstOrDefault(c => c.name == "Main Camera");
			if (camera != null)
			{
				mRestingCamera = camera.GetComponent<Camera>();
			}

			var mapCamera = worldMapCameras.FirstOrDefault(c => c.name == "WorldMapCamera");
			if (mapCamera != null)
			{
				mWorldMapCamera = mapCamera.GetComponent<Camera>();
			}

			// The node UI camera is looked up by tag rather than by name, so it can be a different
			// object from mWorldMapCamera.
			var nodeUIShowingCamera = GameObject.FindGameObjectWithTag("WorldMapCamera");
			if (nodeUIShowingCamera != null)
			{
				mNodeUICamera = nodeUIShowingCamera.GetComponent<Camera>();
			}
			else
			{
				mNodeUICamera = Camera.main;
			}

			// This has to happen before Bind, because the bindings report visual nodes and agents
			// that the node manager handles.
			mVisualNodeManager.InitializeWorldMap(mWorldMapUI.WorldMapPanel.MapNodesGroup.NodeGraph.gameObject, GameObject.Find("AgentRoot"), mNodeUICamera);
			mInteractionServices = interactionServices;

			// Takes the first agent flagged as player; First throws InvalidOperationException if
			// no such agent exists, so construction needs a player agent in the meta entity
			// system.
			mPlayerWorldMapEntity = mGameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<WorldMapAgentComponent>()
				.Where(a => a.Value.IsPlayer).Select(a => a.Key).First();

			// Bind comes before SetupInputActions; both run before the UI controllers exist, which
			// are only created later in TryCreateUi.
			Bind();
			SetupInputActions();

			mInventoryManager.CreateInput(mGameworldInstance, mSelection, mInputManager, mWorldMapUI.SplitItemScreen);

			// Sets the global audio parameter to the world-map state; Dispose pops the same
			// parameter.
			mAudioEngine.Push(AudioParameters.global, GlobalState.worldmap);
		}

		/// <summary>
		/// Registers every world-map, resting, rebel, inventory and quick-save/load action at once,
		/// and keeps the handle in mInputActionList. Which actions fire depends on the active input
		/// map. Each lambda reads the controller fields when it runs, not when it is registered, so
		/// the controllers built later in InitUiController are the ones used.
		/// </summary>
		private void SetupInputActions()
		{
			mInputActionList.Add(mInputManager.Register(
				new InputActionDelegate(RewiredConsts.Action.WorldMap_OpenMenu0, data => ToggleOptionsMenu()),
				new InputActionDelegate(RewiredConsts.Action.WorldMap_OpenInventory1, data => OpenInventory()),
				new InputActionDelegate(RewiredConsts.Action.WorldMap_SwitchToResting, data => mRestingButtonUiController.EnterRestingMode()),
				new InputActionDelegate(RewiredConsts.Action.WorldMap_Confirm1, data => Confirm()),
				new InputActionDelegate(RewiredConsts.Action.WorldMap_SwitchToRebelMenu, data => mRebelSquadPanelUIController.SwitchToRebelMenu()),
				new InputActionDelegate(RewiredConsts.Action.WorldMap_EndTurn0, data => mEndTurnUiController?.EndTurn()),
				new InputActionDelegate(RewiredConsts.Action.RestingSkillSelection_NextRestingSkill, data => mRestingSkillUIController.ChangeSkill(1)),
				new InputActionDelegate(RewiredConsts.Action.RestingSkillSelection_PreviousRestingSkill, data => mRestingSkillUIController.ChangeSkill(-1)),
				new InputActionDelegate(RewiredConsts.Action.RestingSkillSelection_Confirm2, data => mRestingSkillUIController.ExecuteCurrentSkill()),
				new InputActionDelegate(RewiredConsts.Action.RestingSkillSelection_EndResting, data => mEndRestingUiController?.EndTurn()),
				new InputActionDelegate(RewiredConsts.Action.RestingSkillSelection_LeaveRestingSkillSelection, data => mRestingSkillUIController.SwitchToInventory()),
				new InputActionDelegate(RewiredConsts.Action.RestingSkillSelection_NextMerc0, data => mSelection.SelectNextControllableAgent(true)),
				new InputActionDelegate(RewiredConsts.Action.RestingSkillSelection_PreviousMerc0, data => mSelection.SelectPreviousControllableAgent(true)),
				new InputActionDelegate(RewiredConsts.Action.RestingTargetSelection_CancelSkill, data => mMetaSkillTargetSelectionUIController.CancelSkill()),
				new InputActionDelegate(RewiredConsts.Action.RestingTargetSelection_Confirm3, data => mMetaSkillTargetSelectionUIController.ExecuteSkill()),
				new InputActionDelegate(RewiredConsts.Action.RestingTargetSelection_NextTarget, data => mMetaSkillTargetSelectionUIController.NextTarget()),
				new InputActionDelegate(RewiredConsts.Action.RestingTargetSelection_PreviousTarget, data => mMetaSkillTargetSelectionUIController.PreviousTarget()),
				new InputActionDelegate(RewiredConsts.Action.RebelMenu_NextRebelSkill, data => mRebelSkillUiController.ChangeSkill(1)),
				new InputActionDelegate(RewiredConsts.Action.RebelMenu_PreviousRebelSkill, data => mRebelSkillUiController.ChangeSkill(-1)),
				new InputActionDelegate(RewiredConsts.Action.RebelMenu_SelectSkill, data => mRebelSkillUiController.SelectRebelSkill()),
				new InputActionDelegate(RewiredConsts.Action.RebelMenu_LeaveRebelMenu, data => GoBackToDefault()),
				new InputActionDelegate(RewiredConsts.Action.RebelMenu_NextRebelSquad, data => mRebelSquadPanelUIController.NextRebelSquad()),
				new InputActionDelegate(RewiredConsts.Action.RebelMenu_PreviousRebelSquad, data => mRebelSquadPanelUIController.PreviousRebelSquad()),
				new InputActionDelegate(RewiredConsts.Action.RebelSkillExecution_Confirm4, data => Confirm()),
				new InputActionDelegate(RewiredConsts.Action.RebelSkillExecution_DeselectSkill0, data => mRebelSkillUiController.RemoveAllInputMaps()),
				new InputActionDelegate(RewiredConsts.Action.InventoryTradeResting_EndResting0, data => LeaveRestingFromInventoryTrade()),
				new InputActionDelegate(RewiredConsts.Action.InventoryTradeResting_SwitchToRestingSkills, data => mRestingSkillUIController.SwitchToRestingSkillSelection()),
				new InputActionDelegate(RewiredConsts.Action.InventoryGeneral_CloseInventory, data => CloseWorldMapInventory()),
				new InputActionDelegate(RewiredConsts.Action.BattleCinemaScope_FastForwardDialogue, data => FastForward()),
				new InputActionDelegate(RewiredConsts.Action.WorldMap_QuickSave0, data => {
					// Saves first and shows the confirmation alert afterwards; the alert text
					// comes from the localization key.
					mWorldMapViewModel.CampaignViewModel.SaveQuick();
					mGameworldInstance.MetaSystemsContext.DialogueSystem.ShowAlert(mGameworldInstance, Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager.Translate("Alerts.GameSaved"));
				}),
				new InputActionDelegate(RewiredConsts.Action.WorldMap_QuickLoad0, data => {
					var campaignViewModel = mWorldMapViewModel.CampaignViewModel;
					// Quick-load uses the newest savegame of the profile, whatever kind it is;
					// when there is none, only an alert is shown.
					var latestSavegame = mCampaignLayer.ProfileLayer.SavegameManager.GetLatestSavegame();
					if (latestSavegame.IsNotEmpty())
					{
						// The campaign is quit first, and loading runs in the quit callback, so
						// the new campaign only starts once the current one has shut down.
						campaignViewModel.OptionsMenu.QuitCampaign(() => { campaignViewModel.OptionsMenu.LoadCampaign(latestSavegame); });
					}
					else
					{
						mGameworldInstance.MetaSystemsContext.DialogueSystem.ShowAlert(mGameworldInstance, Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager.Translate("Alerts.NoQuickSaveAvailable"));
					}
				})
			));
		}

		/// <summary>
		/// Skips dialogue forward when a dialogue system exists; with none, the action does
		/// nothing.
		/// </summary>
		private void FastForward()
		{
			if (mGameworldInstance.MetaSystemsContext.DialogueSystem != null)
			{
				mGameworldInstance.MetaSystemsContext.DialogueSystem.FastForward();
			}
		}

		/// <summary>
		/// Only refills for player or human groups reach the skill; the active skill is cast to
		/// ActiveSkill, so a different implementation would throw InvalidCastException here.
		/// </summary>
		public void On(ActionsRefilledEvent eventData)
		{
			if (!eventData.Group.IsAIControlled)
			{
				((ActiveSkill) mSelection.ActiveEntity.ActiveSkill).SkillActivated();
			}
		}

		/// <summary>
		/// Shows the resting view: the resting camera and fog go on and node overlays go off. The
		/// resting controller gets the character inventory layout, the skill selection opens, and
		/// the inventory close button is hidden. The resting controller is then told the current
		/// input map, and the state is pushed last.
		/// </summary>
		public void GotoResting()
		{
			EnableRestingCamera(true);
			EnableNodeOverlays(false);
			mRestingStateController.CharacterInventoryLayoutGameObject = mInventoryLayout;
			mRestingSkillUIController.SwitchToRestingSkillSelection();
			mCharacterInventoryUI.SetCloseButtonVisibility(false);
			mRestingStateController.ActiveInputMapChanged(mInputManager.GetCurrentInputMapObject());
			mStateMachine.PushState(mStateResting, $"{nameof(GotoResting)}");
		}

		/// <summary>
		/// Pushes the rebel state unless it is already current, so repeated requests do not stack
		/// it twice.
		/// </summary>
		public void GotoRebels()
		{
			if (mStateMachine.CurrentState.Value != mStateRebels)
			{
				mStateMachine.PushState(mStateRebels, $"{nameof(GotoRebels)}");
			}
		}

		/// <summary>
		/// Pops the top state and restores the map view: cameras, overlays, closed inventory,
		/// non-interactable rebel panel, world-map input map and no selected UI element. If the pop
		/// left the stack empty, the map state is pushed again, so the screen never ends up with no
		/// state.
		/// </summary>
		public void GoBackToDefault()
		{
			mStateMachine.PopState($"{nameof(GoBackToDefault)}");
			EnableRestingCamera(false);
			EnableNodeOverlays(true);

			mInventoryManager.CloseInventory();
			mRebelSquadPanelUIController.SetInteractable(false);

			mInputManager.ChangeMap(WorldMapInputMaps.WorldMap);

			UnityEventSystem.Instance.SetSelectedUIElement(null);

			if (mStateMachine.StateStack.Count == 0)
			{
				mStateMachine.PushState(mStateMap, $"{nameof(GoBackToDefault)}");
			}
		}

		private void Confirm()
		{
			// Picks the grid at the (real or gamepad-simulated) mouse position, so confirming acts
			// on whatever lies under the cursor.
			var mousePosistion = mInputController.InputUnityFunctionWrapper.MousePosition;
			mInteractionServices.GridPicker.PickAt(mousePosistion);
		}

		/// <summary>
		/// Closes the inventory only in the map state; in other states the close action is ignored
		/// here.
		/// </summary>
		private void CloseWorldMapInventory()
		{
			if (mStateMachine.CurrentState.Value == mStateMap)
			{
				mInventoryManager.CloseInventory();
			}
		}

		/// <summary>
		/// Ends resting first, then closes the inventory only if the state machine is still in the
		/// resting state after that.
		/// </summary>
		private void LeaveRestingFromInventoryTrade()
		{
			LeaveRestingMode();
			if (mStateMachine.CurrentState.Value == mStateResting)
			{
				mInventoryManager.CloseInventory();
			}
		}

		/// <summary>
		/// Starting state is the map with the resting camera off and node overlays on.
		/// </summary>
		protected override void GotoFirstState()
		{
			mStateMachine.PushState(mStateMap, $"{nameof(GotoFirstState)}");
			EnableRestingCamera(false);
			EnableNodeOverlays(true);
		}

		protected override void SetInputMap()
		{
			mInputManager.ChangeMap(WorldMapInputMaps.WorldMap);
		}

		/// <summary>
		/// Ends resting only if resting is the current state, so the end-resting action cannot end
		/// a turn from another state.
		/// </summary>
		private void LeaveRestingMode()
		{
			if (mStateMachine.CurrentState.Value == mStateResting)
			{
				mEndRestingUiController?.EndTurn();
			}
		}

		/// <summary>
		/// Builds all world-map UI controllers and views. The turn indicator, menu bar and glyph
		/// bar views are placed under the parents of the scene's placeholder panels, and those
		/// placeholders are destroyed at the end. The order matters: the tooltip and glyph bar
		/// controllers are created before the controllers that receive them. mPlayerVisualEntity
		/// must already be set, because the mercenary inventory and rebel panel take it.
		/// </summary>
		protected override void InitUiController()
		{
			base.InitUiController();

			// Maps each input action to the localization key of its on-screen hint. Entries with a
			// predicate only show while the multiplayer manager has authority; a null manager
			// gives false and hides them.
			var glyphbindings = new List<GlyphBinding>()
			{
				new GlyphBinding(RewiredConsts.Action.InventoryGeneral_PickItem, "InputActions.Inventory.PickItem"),
				new GlyphBinding(RewiredConsts.Action.InventoryGeneral_InteractWithItem, "InputActions.Inventory.Interact"),
				new GlyphBinding(RewiredConsts.Action.InventoryTrade_TransferItem, "InputActions.Inventory.TakeSendItem"),
				new GlyphBinding(RewiredConsts.Action.InventoryTradeResting_EndResting0, "InputActions.Inventory.EndResting"),
				new GlyphBinding(RewiredConsts.Action.InventoryGeneral_CloseInventory, "InputActions.Inventory.CloseInventory"),
				new GlyphBinding(RewiredConsts.Action.InventoryTradeResting_SwitchToRestingSkills, "InputActions.Metagameplay.EnterRestingSkillSelection"),
				new GlyphBinding(RewiredConsts.Action.InventoryPickedItem_DropItem, "InputActions.SelectedItem.DropItem"),
				new GlyphBinding(RewiredConsts.Action.InventoryPickedItem_Cancel, "InputActions.SelectedItem.Cancel"),
				new GlyphBinding(RewiredConsts.Action.ContextMenu_ContextMenuConfirm, "InputActions.BattleDefaultState.ConfirmSkill"),
				new GlyphBinding(RewiredConsts.Action.InventorySplitItem_CloseSplit, "InputActions.SplitItem.Cancel"),
				new GlyphBinding(RewiredConsts.Action.RestingTargetSelection_Confirm3, "InputActions.BattleDefaultState.ConfirmSkill"),
				new GlyphBinding(RewiredConsts.Action.RestingTargetSelection_CancelSkill, "InputActions.SplitItem.Cancel"),
				new GlyphBinding(RewiredConsts.Action.RebelSkillExecution_Confirm4, "InputActions.BattleDefaultState.ConfirmSkill"),
				new GlyphBinding(RewiredConsts.Action.RebelSkillExecution_DeselectSkill0, "InputActions.SplitItem.Cancel"),
				new GlyphBinding(RewiredConsts.Action.RebelMenu_SelectSkill, "InputActions.Metagameplay.SelectRebelSkill"),
				new GlyphBinding(RewiredConsts.Action.RestingSkillSelection_Confirm2, "InputActions.Metagameplay.SelectRebelSkill"),
				new GlyphBinding(RewiredConsts.Action.RestingSkillSelection_LeaveRestingSkillSelection, "InputActions.Metagameplay.LeaveRestingSkillSelection"),
				new GlyphBinding(RewiredConsts.Action.RestingSkillSelection_EndResting, "InputActions.Inventory.EndResting"),
				new GlyphBinding(RewiredConsts.Action.WorldMap_EndTurn0, "InputActions.Metagameplay.EndTurn", () => mMultiplayerManager?.HasAuthority == true),
				new GlyphBinding(RewiredConsts.Action.WorldMap_SwitchToResting, "InputActions.Metagameplay.Rest", () => mMultiplayerManager?.HasAuthority == true),
				new GlyphBinding(RewiredConsts.Action.RebelMenu_LeaveRebelMenu, "InputActions.Metagameplay.LeaveRebelMenu"),
				new GlyphBinding(RewiredConsts.Action.WorldMap_SwitchToRebelMenu, "InputActions.Metagameplay.EnterRebelMenu", () => mMultiplayerManager?.HasAuthority == true),
				new GlyphBinding(RewiredConsts.Action.WorldMap_Confirm1, "InputActions.WorldMap.GotoLocation", () => mMultiplayerManager?.HasAuthority == true),
			};

			var skillsView = new SkillsView();
			skillsView.gameObject.transform.SetParent(mWorldMapUI.SkillbarPanel.gameObject.transform, false);
			// Puts the new skills view second among the skill bar panel's children, so it keeps
			// its place in the panel layout.
			skillsView.gameObject.transform.SetSiblingIndex(1);

			var turnIndicatorPanelView = new TurnIndicatorPanelView();
			turnIndicatorPanelView.gameObject.transform.SetParent(mWorldMapUI.TurnIndicatorPanel.gameObject.transform.parent.transform, false);

			var menuBarPanelView = new MenuBarPanelView();
			menuBarPanelView.gameObject.transform.SetParent(mWorldMapUI.MenuBarPanel.gameObject.transform.parent.transform, false);

			mNodeUiController = new WorldMapNodeUIController(mGameworldInstance, mWorldMapViewModel, mWorldMapViewModel.Selection.MissionCommands,
				mWorldMapUI.WorldMapPanel, mPlayerWorldMapEntity, mWorldMapViewModel.MultiplayerManager, () => mInventoryManager.CloseInventory());

			var inputActionInfoParent = mWorldMapUI.InputActionInfoPanel.gameObject.transform.parent.transform;
			if (mDebugMode)
			{
				mDevSkillBarUIController = new SkillbarUIController(mGameworldInstance, skillsView, new NullUiController(), mWorldMapViewModel, mInputManager,
					SkillGroupConfig.MetaSkillGroupSetup, mGameworldInstance.SkillSystem, mMultiplayerManager, mVisualEntityRegistry, mGlyphBarUiController);
			}

			mWorldMapTooltipUIController = new TooltipUiController(mWorldMapUI.TooltipAnchor.RectTransform, mGameworldInstance, mSelection, mWorldMapViewModel.UpdateDispatcher);
			mGlyphBarUiController = new GlyphBarUiController(inputActionInfoParent, mWorldMapViewModel.Selection, mInputManager, glyphbindings);
			mRestingButtonUiController = new WorldMapRestingButtonUiController(mSelection,
				mWorldMapUI.WorldMapActionPanel.RectTransform, mInputManager, mGlyphBarUiController, mMultiplayerManager);

			mEndRebelsUiController = new EndWorldMapRebelsButtonUIController(this, mWorldMapUI.RebelMenuActionPanel.RectTransform, mInputManager,
				mSelection, mWorldMapTooltipUIController);

			var endRestingViewModel = new UIElementViewModel("Meta.EndResting.Name", "Meta.EndResting.Description",
				"UI/Textures/Menu/Menu_Finish_01");
			mEndRestingUiController = new EndRestingUIController(mWorldMapUI.EndRestingActionPanel.RectTransform, mWorldMapViewModel.Selection,
				mInputManager, endRestingViewModel, GameLogicIDs.Activities.EndResting, mGameworldInstance.SkillSystem, mGameworldInstance);
			mEndRestingUiController.Init(mWorldMapTooltipUIController);

			var endTurnViewModel = new UIElementViewModel("Meta.Wait.Name", "Meta.Wait.Description",
				"UI/Textures/Skills/Icon_EndTurn_01");
			mEndTurnUiController = new EndTurnUIController(mWorldMapUI.WorldMapActionPanel.RectTransform, mWorldMapViewModel.Selection, mInputManager,
				endTurnViewModel, GameLogicIDs.Activities.EndTeamTurn, mGameworldInstance.SkillSystem, mMultiplayerManager, mGlyphBarUiController);
			mEndTurnUiController.Init(mWorldMapTooltipUIController);

			// Forces both action panels to recompute their layout immediately after their buttons
			// were added, instead of waiting for the next layout pass.
			LayoutRebuilder.ForceRebuildLayoutImmediate(mWorldMapUI.WorldMapActionPanel.RectTransform);
			LayoutRebuilder.ForceRebuildLayoutImmediate(mWorldMapUI.EndRestingActionPanel.RectTransform);

			mSquadPanelUiController = new SquadPanelUIController(mWorldMapUI.SquadPanel, mWorldMapViewModel.PlayerBattleCharacters,
				mSettingsViewModel, mWorldMapViewModel.Selection, mInventoryManager, mInputManager, mGameworldInstance);
			mMercenaryTeamInventoryUIController = new MercenaryTeamInventoryUIController(mWorldMapUI.NodeInventoryAnchor.RectTransform,
				mPlayerVisualEntity as IInventoryVisualEntity,
				mInventoryManager, mGameworldInstance, mInteractionServices.VisualEntityRegistry, mInputManager);

			mRebelSquadPanelUIController = new RebelSquadPanelUIController(mGameworldInstance, mWorldMapUI.RebelPanel, mWorldMapViewModel.RebelSquadViewModels,
				mWorldMapViewModel.Selection, mInputManager, mPlayerVisualEntity, mGlyphBarUiController, mWorldMapTooltipUIController, this, mMultiplayerManager);

			// Recorded before any inventory opens, so this is the layer the skill bar returns to
			// in CloseInventory.
			mSkillPanelOriginalUiLayer = mUiManager.GetLayerOfObject(mWorldMapUI.SkillbarPanel.gameObject);

			mTurnIndicatorUiController = new TurnIndicatorUIController(turnIndicatorPanelView, mWorldMapViewModel);
			mBattleWaitForAllPlayerController = new BattleWaitForAllPlayerController(turnIndicatorPanelView);
			mMenuBarUiController = new MenuBarUiController(menuBarPanelView, mInputManager, mWorldMapViewModel.CampaignViewModel, this, mSelection);

			mNodeInformationPanelUIController = new NodeInformationPanelUIController(mWorldMapUI.NodeInformationPanel, mWorldMapViewModel, mWorldMapTooltipUIController);
			mMetaSkillTargetSelectionUIController = new MetaSkillTargetSelectionUIController(mWorldMapUI.MetaSkillTargetSelectionPanel,
				mWorldMapViewModel.PlayerBattleCharacters, mWorldMapViewModel.Selection, mInventoryManager, mInputManager, mGameworldInstance);
			// The target selection panel is set up once and hidden; the resting and rebel flows
			// show it when a target is needed.
			mMetaSkillTargetSelectionUIController.Setup();
			mMetaSkillTargetSelectionUIController.Show(false);

			// The rebel skills get their own activated copy of the meta skill panel, while the
			// resting skills use the scene's panel, so the two menus do not share one view.
			var worldMapMetaSkillPanelView = new WorldMapUIView.MetaSkillPanelView(mWorldMapUI.MetaSkillPanel.CloneAndActivate());
			mRestingSkillUIController = new RestingSkillUIController(mWorldMapUI.MetaSkillPanel, mInputManager, this, mWorldMapViewModel,
				mGlyphBarUiController, mWorldMapTooltipUIController);
			mRebelSkillUiController = new RebelSkillUiController(worldMapMetaSkillPanelView,
				mInputManager, this, mWorldMapViewModel, mGlyphBarUiController, mWorldMapTooltipUIController, mEndRebelsUiController,
				mPlayerWorldMapEntity, mWorldMapUI);

			mInventoryManager.SetTooltipController(mWorldMapTooltipUIController);
			// The resting state controller gets the node inventory anchor, the inventory layout
			// and the resting skill controller, so it can arrange these while resting.
			mRestingStateController = new RestingStateController(mInputManager, mUiManager, mWorldMapUI.NodeInventoryAnchor.gameObject,
				mInventoryLayout, mRestingSkillUIController);

			mGlyphUpdater = new WorldMapGlyphUpdater(mSelection, mGlyphBarUiController);

			// Turn off ui in the beginning
			mWorldMapUI.MetaSkillTargetSelectionPanel.gameObject.SetActive(false);
			mWorldMapUI.SplitItemScreen.gameObject.SetActive(false);
			// The scene's skills object is replaced by the SkillsView created above.
			UnityEngine.Object.Destroy(mWorldMapUI.SkillbarPanel.Skills.gameObject);

			// These placeholder panels only supplied parents for the views built above and are not
			// used afterwards.
			UnityEngine.Object.Destroy(mWorldMapUI.TurnIndicatorPanel.gameObject);
			UnityEngine.Object.Destroy(mWorldMapUI.MenuBarPanel.gameObject);
			UnityEngine.Object.Destroy(mWorldMapUI.InputActionInfoPanel.gameObject);
		}

		/// <summary>
		/// Inventory state: the map state's controllers plus the mercenary team inventory, so the
		/// map controls stay visible while the inventory is open.
		/// </summary>
		protected override AUserInterfaceState CreateInventoryState()
		{
			return new WorldMapUIState(mWorldMapViewModel, "Inventory")
			{
				mNodeUiController, mRestingButtonUiController, mEndTurnUiController, mSquadPanelUiController, mRebelSquadPanelUIController,
				mNodeInformationPanelUIController, mMercenaryTeamInventoryUIController, mMenuBarUiController
			};
		}

		private void GotoStateIsBusy()
		{
			mStateMachine.PushState(mStateIsBusy, $"{nameof(GotoStateIsBusy)}");
		}

		/// <summary>
		/// Each state lists the UI controllers it shows through a collection initializer. Because
		/// these controllers are created in InitUiController, that method must run first; a state
		/// built earlier would hold null entries. Every state is registered with the state machine.
		/// </summary>
		protected override void SetupStates()
		{
			mStateIsBusy = new WorldMapUIState(mWorldMapViewModel, "IsBusy")
			{
				mNodeUiController
			};

			mStateMap = new WorldMapUIStateMap(mWorldMapViewModel, mInputManager)
			{
				mNodeUiController, mRestingButtonUiController, mEndTurnUiController, mSquadPanelUiController, mRebelSquadPanelUIController,
				mNodeInformationPanelUIController, mMenuBarUiController
			};

			mStateResting = new WorldMapUIStateResting(mWorldMapViewModel)
			{
				mNodeUiController, mEndRestingUiController, mSquadPanelUiController,
				mMercenaryTeamInventoryUIController, mMenuBarUiController, mRestingSkillUIController, mRestingStateController
			};

			mStateRebels = new WorldMapUIStateRebels(mWorldMapViewModel, mInputManager)
			{
				mNodeUiController, mEndRebelsUiController, mMenuBarUiController, mRebelSkillUiController
			};

			mStateEnemyTurn = new WorldMapUIStateEnemyTurn(mInputManager)
			{
				mNodeUiController, mTurnIndicatorUiController,
			};

			mStateOptions = new WorldMapUIStateOptions(mInputManager)
			{
				mOptionsUiController
			};

			mStateDialogueScope = new BattleUIStateDialogueScope(mInputManager)
			{
				mMenuBarUiController
			};

			// Its controllers match mStateOptionsOtherPlayer; the two states differ in type and in
			// which events push and pop them.
			mStateWaitForAllPlayer = new BattleUIStateWaitForAllPlayer(mInputManager)
			{
				mMenuBarUiController, mBattleWaitForAllPlayerController
			};

			mStateOptionsOtherPlayer = new WorldMapUIStateOptions(mInputManager)
			{
				mMenuBarUiController, mBattleWaitForAllPlayerController
			};

			mStateMachine.Register(mStateIsBusy);
			mStateMachine.Register(mStateMap);
			mStateMachine.Register(mStateResting);
			mStateMachine.Register(mStateEnemyTurn);
			mStateMachine.Register(mStateOptions);
			mStateMachine.Register(mStateRebels);
			mStateMachine.Register(mStateDialogueScope);
			mStateMachine.Register(mStateWaitForAllPlayer);
			mStateMachine.Register(mStateOptionsOtherPlayer);
		}

		/// <summary>
		/// On AI turns the busy flag only clears a leftover busy input map and never touches
		/// states. On player turns, busy pushes the busy state and input map, and not-busy pops the
		/// map, if any, and then pops the top state. So each busy push on a player turn needs a
		/// matching not-busy.
		/// </summary>
		private void OnIsBusyChanged(bool isBusy)
		{
			if (!mWorldMapViewModel.Selection.ActiveTeam.IsControlledByPlayer)
			{
				if (!isBusy && mIsBusyInputMap != null)
				{
					mInputManager.PopMap(mIsBusyInputMap);
					mIsBusyInputMap = null;
				}
				return;
			}

			if (isBusy)
			{
				GotoStateIsBusy();
				mIsBusyInputMap = mInputManager.PushMap(InputMaps.IsBusyMap);
			}
			else
			{
				if (mIsBusyInputMap != null)
				{
					mInputManager.PopMap(mIsBusyInputMap);
					mIsBusyInputMap = null;
				}

				mStateMachine.PopState($"{nameof(OnIsBusyChanged)}");
			}
		}

		/// <summary>
		/// Called for each visual agent the view model reports; only the agent for the player
		/// entity is kept.
		/// </summary>
		private void OnVisualAgentAdded(IVisualMetaAgentEntity agent, BindingRepository bindings)
		{
			if (agent.Entity == mPlayerWorldMapEntity)
			{
				mPlayerVisualEntity = agent;
				TryCreateUi();
			}
		}

		/// <summary>
		/// The inventory is opened in resting mode before the resting state is pushed, so
		/// GotoResting finds the inventory layout ready.
		/// </summary>
		private void OnStartResting()
		{
			OpenInventory(true);
			GotoResting();
		}

		/// <summary>
		/// Input maps from the resting skill menu are removed before returning to the map, and the
		/// team turn ends last.
		/// </summary>
		private void OnEndResting()
		{
			mRestingSkillUIController.RemoveAllInputMaps();
			GoBackToDefault();
			mSelection.EndTurn(GameLogicIDs.Activities.EndTeamTurn);
		}

		/// <summary>
		/// Binds busy, visual agents, visual nodes, cinematic scope and tutorial window.
		/// Hierarchical bindings report each item through the added handler and ignore removals.
		/// The active team event is subscribed directly and removed in Dispose.
		/// </summary>
		private void Bind()
		{
			mBindingRepository = new BindingRepository();
			mBindingRepository.Bind(mSelection.IsBusy, OnIsBusyChanged);

			mBindingRepository.BindHierarchical(mWorldMapViewModel.VisualAgents, OnVisualAgentAdded, p => { });
			mBindingRepository.BindHierarchical(mWorldMapViewModel.VisualNodes, OnVisualNodeAdded, p => { });
			mWorldMapViewModel.Selection.ActiveTeam.OnActiveTeamChanged += OnActiveTeamChanged;

			mBindingRepository.Bind(mWorldMapViewModel.CinematicScopeEnabled, OnCinematicScopeChanged);
			mBindingRepository.Bind(mWorldMapViewModel.TutorialWindowOpen, OnTutorialWindowOpen);

			mBindingRepository.Initialize();
			mBindingsInitialized = true;
		}

		private void OnTutorialWindowOpen(bool open)
		{
			if (!mBindingsInitialized) return;
			mTutorialWindowOpen = open;
			UpdateGamePlayActive();
		}

		/// <summary>
		/// Compares each reported node with the graph node at the player's current position, read
		/// at the time of the report. Only the node the player stands on is kept.
		/// </summary>
		private void OnVisualNodeAdded(IVisualWorldMapNodeEntity visualNode, BindingRepository bindingRepository)
		{
			var comp = mPlayerWorldMapEntity.GetComponent<NodeGraphPositionComponent>();
			var node = mGameworldInstance.MetaSystemsContext.NodeGraphSystem.GetGraphNodeFromId(comp.NodeId);

			if (visualNode.Entity == node.Entity)
			{
				mPlayerVisualNode = visualNode;
				TryCreateUi();
			}
		}

		/// <summary>
		/// Runs after either the player agent or the player node is reported, and does nothing
		/// until both are known. It then builds the UI and states and binds the current state so
		/// that each state change recomputes whether gameplay is active.
		/// </summary>
		private void TryCreateUi()
		{
			if (mPlayerVisualNode == null || mPlayerVisualEntity == null)
			{
				return;
			}

			InitUiAndStates();
			mBindingRepository.Bind(mStateMachine?.CurrentState, (value) =>
			{
				UpdateGamePlayActive();
			}).Initialize();
		}

		/// <summary>
		/// Acts only when control switches between AI and player; a change between two teams of the
		/// same kind is ignored. A switch to the player returns to default, and a switch to the AI
		/// pops the top state and pushes the enemy turn.
		/// </summary>
		private void OnActiveTeamChanged(object sender, EventArgs e)
		{
			var args = e as ActiveTeamChangedEventArgs;
			var isTeamControlledByAI = mWorldMapViewModel.Selection.ActiveTeam.IsControlledByAI;
			if (args.WasOldTeamControlledByAI != isTeamControlledByAI)
			{
				Logger.Default.Warning($"PLAYERCHANGED to {mWorldMapViewModel.Selection.ActiveTeam.PlayerId}, ai: {isTeamControlledByAI}");
				if (!isTeamControlledByAI)
				{
					GoBackToDefault();
				}
				else
				{
					mStateMachine.PopState($"{nameof(OnActiveTeamChanged)}");
					GotoEnemyTurn();
				}
			}
		}

		/// <summary>
		/// The cinematic scope is cleared first so it no longer blocks gameplay. mLevelAboutToStart
		/// is then set so the final UpdateGamePlayActive reports gameplay as inactive. After that
		/// the audio state is popped and bindings, state machine, controllers and event handlers
		/// are released.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

			if (mInCinematicState)
			{
				OnCinematicScopeChanged(false);
			}

			mLevelAboutToStart = true;
			UpdateGamePlayActive();
			mAudioEngine.Pop(AudioParameters.global);

			mBindingRepository.Dispose();
			mStateMachine.Dispose();
			mMetaSkillTargetSelectionUIController.Dispose();
			mWorldMapViewModel.Selection.ActiveTeam.OnActiveTeamChanged -= OnActiveTeamChanged;
			mWorldMapViewModel.OnStartRestingEvent -= OnStartResting;
			mWorldMapViewModel.OnEndRestingEvent -= OnEndResting;
			mWorldMapTooltipUIController.Dispose();
			mGlyphUpdater.Dispose();
		}

		/// <summary>
		/// The inventory is closed before the enemy turn state is pushed, and the state is made
		/// non-interactable while the other side moves.
		/// </summary>
		private void GotoEnemyTurn()
		{
			mInventoryManager.CloseInventory();
			mStateMachine.PushState(mStateEnemyTurn, $"{nameof(GotoEnemyTurn)}");
			mStateEnemyTurn.SetInteractable(false);
		}

		/// <summary>
		/// Switches the selection's active team to the battle team; the selection is assumed to be
		/// a WorldMapSelectionManager.
		/// </summary>
		protected override void SetBattleTeam()
		{
			(mSelection as WorldMapSelectionManager).SetActiveBattleTeam();
		}

		protected override void ResetBattleTeam()
		{
			(mSelection as WorldMapSelectionManager).SetActiveWorldMapFaction();
		}

		/// <summary>
		/// An open event pushes the full options state only when the menu's target is controlled by
		/// this player, and otherwise the read-only other-player state. A close event pops only
		/// when one of those two states is on top, so a stray close does not pop an unrelated
		/// state.
		/// </summary>
		public void On(OptionsMenuEvent eventData)
		{
			if (eventData.Open)
			{
				if (mSelection.IsControlledByMyPlayer(eventData.Target))
				{
					mStateMachine.PushState(mStateOptions, nameof(OptionsMenuEvent));
				}
				else
				{
					mStateMachine.PushState(mStateOptionsOtherPlayer, nameof(OptionsMenuEvent));
				}
			}
			else
			{
				if (mStateMachine.CurrentState.Value == mStateOptions || mStateMachine.CurrentState.Value == mStateOptionsOtherPlayer)
				{
					mStateMachine.PopState(nameof(OptionsMenuEvent));
				}
			}
		}

		/// <summary>
		/// The inventory is closed and the selection marked busy, then the waiting state is pushed;
		/// AllPlayerReadyEvent undoes this in reverse order.
		/// </summary>
		public void On(WaitForAllPlayerEvent eventData)
		{
			mInventoryManager.CloseInventory();
			mSelection.OnBusy();
			mStateMachine.PushState(mStateWaitForAllPlayer, nameof(WaitForAllPlayerEvent));
		}

		public void On(AllPlayerReadyEvent eventData)
		{
			mStateMachine.PopState(nameof(AllPlayerReadyEvent));
			mSelection.OnReady();
		}

		/// <summary>
		/// Dialogues that do not pause gameplay leave the state stack alone; pausing ones mark the
		/// selection busy and push the dialogue scope until the matching end event.
		/// </summary>
		public void On(DialogueStartEvent eventData)
		{
			if (eventData.PauseGameplayUntilCompleted)
			{
				mSelection.OnBusy();
				mStateMachine.PushState(mStateDialogueScope, nameof(DialogueStartEvent));
			}
		}

		public void On(DialogueEndEvent eventData)
		{
			if (eventData.PauseGameplayUntilCompleted)
			{
				mStateMachine.PopState(nameof(DialogueEndEvent));
				mSelection.OnReady();
			}
		}

		/// <summary>
		/// After the base opens the inventory, the character inventory UI is sent to the back.
		/// While resting, the skill bar panel moves into the inventory layout's layer and to its
		/// front, so it stays above the inventory. The rebel squad panel is then sent to the back
		/// of the high layer.
		/// </summary>
		public override void OpenInventory(bool isResting = false)
		{
			base.OpenInventory(isResting);
			var manager = mInventoryManager.UiManager;
			mCharacterInventoryUI.MoveToBack();
			if (mStateMachine.CurrentState.Value == mStateResting)
			{
				var restingLayer = mUiManager.GetLayerOfObject(mInventoryLayout);
				restingLayer.TransferObject(mWorldMapUI.SkillbarPanel.gameObject);
				restingLayer.MoveToFront(mWorldMapUI.SkillbarPanel.gameObject);
			}

			manager.GetLayer(PrivivioUILayerId.High).MoveToBack(mRebelSquadPanelUIController.GameObject);
		}

		/// <summary>
		/// If the base refuses to close, nothing else changes. Otherwise the world-map tooltip is
		/// hidden and the skill bar returns to the back of the layer recorded in InitUiController.
		/// </summary>
		public override bool CloseInventory()
		{
			if (!base.CloseInventory())
			{
				return false;
			}

			if (mWorldMapTooltipUIController != null)
			{
				mWorldMapTooltipUIController.Show(false);
			}

			mSkillPanelOriginalUiLayer.TransferObject(mWorldMapUI.SkillbarPanel.gameObject);
			mSkillPanelOriginalUiLayer.MoveToBack(mWorldMapUI.SkillbarPanel.gameObject);

			return true;
		}

		/// <summary>
		/// Replaces the mouse controller with a gamepad-driven screen cursor for the main camera.
		/// The emulated cursor is limited to the screen and centred. For a 1920 by 1080 screen,
		/// ExtendX is (0, 1920), ExtendZ is (0, 1080), and the cursor starts at (960, 540, 0). The
		/// camera no longer follows the cursor, and the cursor is only visible in the map state.
		/// </summary>
		protected override void SetupGamepadController()
		{
			mInputController.Mouse.Dispose();
			mInputController.Mouse = new GamepadScreenMouseInputController(mInputController.InputUnityFunctionWrapper,
				mInputController.Mouse.MouseInputBehavior, mInputManager)
			{
				Camera = mCameraController.Camera
			};

			var mouseCursor = mInputController.InputUnityFunctionWrapper.MouseCursor as EmulatedScreenMouseCursor;
			if (mouseCursor != null)
			{
				mouseCursor.ExtendX = new Vector2(0, Screen.width);
				mouseCursor.ExtendZ = new Vector2(0, Screen.height);
				mouseCursor.SetPosition(new Vector3((mouseCursor.ExtendX.x + mouseCursor.ExtendX.y) / 2.0f,
					(mouseCursor.ExtendZ.x + mouseCursor.ExtendZ.y) / 2.0f, 0.0f));
			}

			mCameraController.IsFollowingCursor = false;
			mInputManager.SetSimulatedCursorVisible(ShouldShowSimulatedCursor());

			SelectFirstElement();
		}

		/// <summary>
		/// Records whether a cinematic is running and recomputes gameplay activity.
		/// </summary>
		private void OnCinematicScopeChanged(bool enabled)
		{
			if (!mBindingsInitialized) return;

			mInCinematicState = enabled;

			UpdateGamePlayActive();
		}

		/// <summary>
		/// Gameplay counts as active only with no cinematic, no tutorial window, no loading, no
		/// pending level start, and a current state other than either options state or the dialogue
		/// scope. The change from options straight to the busy state also counts as inactive. For
		/// example, previous options and current busy give false. The current state is stored for
		/// the next call, and the level-start flag is cleared, so it affects only one call.
		/// </summary>
		private void UpdateGamePlayActive()
		{
			var isSwitchingLevel = mPreviousState == mStateOptions && mStateMachine.CurrentState.Value == mStateIsBusy;
			var isActive = !mInCinematicState &&
			               mStateMachine.CurrentState.Value != mStateOptions &&
			               mStateMachine.CurrentState.Value != mStateOptionsOtherPlayer &&
			               mStateMachine.CurrentState.Value != mStateDialogueScope &&
			               !Platform().Application.IsLoading &&
			               !isSwitchingLevel &&
			               !mTutorialWindowOpen &&
			               !mLevelAboutToStart;
			if (isActive != mOldIsActive)
			{
				mOldIsActive = isActive;
			}

			mMultiplayerManager.IsGamePlayActive = isActive;

			mPreviousState = mStateMachine.CurrentState.Value;
			mLevelAboutToStart = false;
		}

		private bool ShouldShowSimulatedCursor()
		{
			// The simulated cursor is shown only after the state machine exists and only in the
			// map state.
			return mStateMachine != null && mStateMachine.CurrentState.Value == mStateMap;
		}

		private void EnableRestingCamera(bool enabled)
		{
			// mRestingCamera is only assigned when a "Main Camera" tagged MainCamera exists, so it
			// is only touched after the null check below.
			if (mRestingCamera != null)
			{
				mRestingCamera.enabled = enabled;
				mRestingCamera.depth = enabled.ToFloat(1f, -1f);
			}
			// Fog follows the resting camera, and the density is set to 0.08 in both cases.
			RenderSettings.fog = enabled;
			RenderSettings.fogDensity = 0.08f;
		}

		/// <summary>
		/// The world-map and node UI cameras are turned on or off together with the visual nodes.
		/// Fog is set to the opposite value, so overlays and fog are never shown at the same time.
		/// </summary>
		private void EnableNodeOverlays(bool enabled)
		{
			mWorldMapCamera.enabled = enabled;
			mNodeUICamera.enabled = enabled;
			RenderSettings.fog = !enabled;

			mVisualNodeManager.EnableVisualNodes(enabled);
		}

		/// <summary>
		/// When the partner is lost while this player is in the other player's options state, that
		/// state is popped, since the close event from the partner can no longer come.
		/// </summary>
		public void On(MultiplayerPartnerLost eventData)
		{
			if (mStateMachine.CurrentState.Value == mStateOptionsOtherPlayer)
			{
				mStateMachine.PopState(nameof(OptionsMenuEvent));
			}
		}
	}
}
