/*
 * Builds and runs the battle-screen UI: the constructor assembles the glyph list, the combat view,
 * input shortcuts, the UI controllers and their states, then binds to battle view-model values.
 * Each named state groups the controllers that are active while it sits on top of the stack state
 * machine, and game events (dialogue, multiplayer waits, options menus, team changes, battle
 * outcome) push or pop these states. After most transitions, UpdateGamePlayActive folds the
 * current state, cinematic and tutorial flags, loading and level conditions into one flag written
 * to the multiplayer manager. Dispose undoes the event subscriptions, audio push and bindings made
 * during construction.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Settings;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.UIController.BattleUI.States;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UIController.Skillbar;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UIController.Tooltip;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.FloatingTexts;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Paperdolls;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RENSAREN.Client.UIController.BattleUI
{
	[IgnoreForCoverage]
	public class BattleUIScene : AnInventoryUIScene, IEventListener<DialogueStartEvent>,
	                             IEventListener<DialogueEndEvent>, IEventListener<AllPlayerReadyEvent>, IEventListener<WaitForAllPlayerEvent>, IEventListener<BattleObjectivesCompletedEvent>, IEventListener<OptionsMenuEvent>, IEventListener<MultiplayerPartnerLost>
	{
		/// <summary>
		/// Source of selection, characters, battle result and busy flags that the bindings and
		/// controllers below read.
		/// </summary>
		private readonly IBattleViewModel mBattleViewModel;
		private readonly IBattleAudioManager mAudioManager;
		private readonly CombatUIView mCombatUI;

		private readonly MouseButtonDragController mRightMouseDrag;
		private readonly IInteractionServices mInteractionServices;

		/// <summary>
		/// Actions shown in the glyph info bar, each paired with its localization key; handed to
		/// the glyph bar controller in InitUiController.
		/// </summary>
		private readonly List<GlyphBinding> mGlyphInfoBarEntries;

		/// <summary>
		/// Holds the bindings that live as long as the scene; disposed in Dispose.
		/// </summary>
		private readonly BindingRepository mBindingRepository = new BindingRepository();
		/// <summary>
		/// Holds only the binding to the current active entity's action points; cleared and rebuilt
		/// on every active-entity change.
		/// </summary>
		private readonly BindingRepository mTempBindingRepository = new BindingRepository();

		// game mode
		private BattleEndTurnUiController mEndTurnUIController;
		private BattleChangeMovementModeUIController mChangeMovementModeUIController;
		private BattleEnemyPanelUIController mEnemyPanelUIController;
		private BattleFloatingTextUIController mFloatingTextUIController;
		private BattleLeaveMissionUIController mLeaveMissionUIController;
		private BattleMouseCursorController mMouseCursorController;
		private SkillbarUIController mSkillbarUIController;
		private SquadPanelUIController mSquadPanelUIController;
		private BattleTargetInfoUIController mTargetInfoUIController;
		private TargetZoneUiController mTargetZoneUiController;
		private TurnIndicatorUIController mTurnIndicatorUIController;
		private BattleWeaponUIController mWeaponUIController;
		private MenuBarUiController mMenuBarUiController;
		private BattleEntityMarkerUIController mBattleEntityMarkerUIController;
		private BattleContextMenuController mContextMenuController;
		private TooltipUiController mTooltipUIController;
		private BattleAimingIconUiController mAimingIconUiController;
		private BattleObjectivesUiController mBattleObjectivesUiController;
		private BattleWaitForAllPlayerController mBattleWaitForAllPlayerController;
		private BattleCursorPositionUiController mCursorPositionUIController;
		private BattleEndUiController mBattleEndUiController;

		// states
		private BattleUIState mStateBattleOutcomeDefeat;
		private BattleUIState mStateBattleOutcomeVictory;
		private BattleUIState mStateDefault;
		private BattleUIState mStateEnemyTurn;
		private BattleUIState mStatePreFirstTurn;
		private BattleUIStateOptions mStateOptions;
		private BattleUIStateIsBusy mStateIsBusy;
		private BattleUIStateIsBusy mStateInActionIsBusy;
		private BattleUIState mStateWaitForAllPlayer;
		private BattleUIState mStateOptionsOtherPlayer;
		private BattleUIState mStateCinemaScope;
		private BattleUIStateDialogueScope mStateDialogueScope;

		private BarkUIController mBarkUIController;

		/// <summary>
		/// Written by UpdateGamePlayActive whenever the computed flag changes.
		/// </summary>
		private bool mOldIsActive;

		/// <summary>
		/// State that was on top at the end of the previous UpdateGamePlayActive call; used to spot
		/// the step from the options state straight into the busy state.
		/// </summary>
		private IUserInterfaceState mPreviousState;

		/// <summary>
		/// Set by a right-click that was not a drag and cleared by Interact, so with a mouse only a
		/// real click opens the context menu.
		/// </summary>
		private bool mInteractClicked;

		/// <summary>
		/// First batch of registered shortcuts, kept apart from mInputActionList because
		/// SetupStates passes it to both busy states and Dispose disposes it separately.
		/// </summary>
		private InputActionCollection mShortcuts;

		private BattleGlyphUpdater mGlyphUpdater;

		/// <summary>
		/// Stays false until Bind has initialized the repository; the guarded handlers ignore calls
		/// made before then, including any current values Initialize delivers.
		/// </summary>
		private bool mBindingsInitialized;

		/// <summary>
		/// True while the view model reports cinematic scope; checked in Dispose so the state
		/// machine and input map locks are released.
		/// </summary>
		private bool mInCinematicState;
		
		private bool mTutorialWindowOpen;

		private readonly IChanceForSuccessData mChanceForSuccessData;
		private readonly IFloatingTextManager mFloatingTextManager;
		private readonly ISettingsViewModel mSettingsViewModel;
		private readonly IOverGuiCheck mOverGuiCheck;

		private ICampaignLayer mCampaignLayer;
		private ICoroutineService mCoroutineService;

		public BattleUIScene(
			IBattleViewModel battleViewModel,
			IUnityCameraController cameraController,
			UnityEngine.SceneManagement.Scene scene,
			IChanceForSuccessData chanceForSuccessData,
			IInputController inputController,
			IInputManager inputManager,
			IMultiplayerManager multiplayerManager,
			IPlatform platform,
			IGameworldInstance gameworldInstance,
			IFloatingTextManager floatingTextManager,
			IInventoryUiManager inventoryManager,
			IVisualEntityRegistry visualEntityRegistry,
			IBattleAudioManager audioManager,
			IInteractionServices interactionServices,
			IPaperdollManager paperdollManager,
			BaseConfiguration baseConfiguration,
			ISettingsViewModel settingsViewModel,
			IOverGuiCheck overGuiCheck,
			ICampaignLayer campaignLayer,
			ICoroutineService coroutineService) : base(
			battleViewModel.Selection,
			gameworldInstance,
			inventoryManager,
			battleViewModel.CampaignViewModel,
			visualEntityRegistry,
			inputManager,
			multiplayerManager,
			platform,
			inputController,
			cameraController,
			audioManager,
			paperdollManager,
			baseConfiguration,
			settingsViewModel)
		{
			// The base constructor receives the gameworld instance too; the field is assigned here
			// as well before InitUiAndStates and Bind use it.
			mGameworldInstance = gameworldInstance;
			mBattleViewModel = battleViewModel;
			mAudioManager = audioManager;
			mInteractionServices = interactionServices;
			mSettingsViewModel = settingsViewModel;
			mOverGuiCheck = overGuiCheck;
			mFloatingTextManager = floatingTextManager;
			mChanceForSuccessData = chanceForSuccessData;
			mCampaignLayer = campaignLayer;
			mCoroutineService = coroutineService;

			// Built before InitUiAndStates because InitUiController passes this list to the glyph
			// bar controller.
			mGlyphInfoBarEntries = new List<GlyphBinding>()
			{
				new GlyphBinding(RewiredConsts.Action.BattleModeInteraction_Confirm0, "InputActions.BattleModeInteraction.Confirm"), // Confirm
				new GlyphBinding(RewiredConsts.Action.BattleModeInteraction_Interact, "InputActions.BattleModeInteraction.Interact"), // Interact
				new GlyphBinding(RewiredConsts.Action.BattleModeInteraction_EnterSkillMode, "InputActions.BattleModeInteraction.EnterSkillMode", delegate
				{
					// Condition attached to the skill-mode glyph: true only when the active entity
					// has a visual, belongs to this player and is neither dead nor unconscious.
					return mSelection.ActiveEntity.VisualEntity != null && mSelection.ActiveEntity.IsControlledByMyPlayer &&
					       !mSelection.ActiveEntity.Entity.IsAgentDeadOrUnconscious();
				})
				, // Aim
				new GlyphBinding(RewiredConsts.Action.BattleAll_CycleMovementMode, "InputActions.BattleModeInteraction.CycleMovement"), // CycleMovementModel
				new GlyphBinding(RewiredConsts.Action.BattleModeInteraction_EndTurnHold, "InputActions.BattleModeInteraction.EndTurn"),
				new GlyphBinding(RewiredConsts.Action.BattleAllSkillModes_Confirm, "InputActions.BattleAllSkillModes.Confirm"), // ConfirmAiming
				new GlyphBinding(RewiredConsts.Action.BattleAllSkillModes_CycleSkillConfig, "InputActions.BattleAllSkillModes.CycleSkillConfig"), // CycleTargetZone
				new GlyphBinding(RewiredConsts.Action.BattleSkillModeAttack_TargetZoneVertical, "InputActions.AimSelection.ChangeTargetZone"), // ChangeHitLocation,
				new GlyphBinding(RewiredConsts.Action.BattleAllSkillModes_ExitSkillMode, "InputActions.BattleAllSkillModes.ExitSkillMode"), // ExitSkillMode
				new GlyphBinding(RewiredConsts.Action.InventoryGeneral_InteractWithItem, "InputActions.Inventory.Interact"), // Interact
				new GlyphBinding(RewiredConsts.Action.InventoryGeneral_PickItem, "InputActions.Inventory.PickItem"), // PickItem
				new GlyphBinding(RewiredConsts.Action.InventoryTrade_TransferItem, "InputActions.Inventory.TakeSendItem"), // TakeSend
				new GlyphBinding(RewiredConsts.Action.InventoryGeneral_CloseInventory, "InputActions.Inventory.CloseInventory"), // CloseInventory
				new GlyphBinding(RewiredConsts.Action.InventorySplitItem_ConfirmSplit, "InputActions.SplitItem.Confirm"), // Confirm
				new GlyphBinding(RewiredConsts.Action.InventorySplitItem_CloseSplit, "InputActions.SplitItem.Cancel"), // Cancel
				new GlyphBinding(RewiredConsts.Action.InventorySplitItem_ChangeSplitAmount, "InputActions.SplitItem.ChangeAmount"), // ChangeAmount
				new GlyphBinding(RewiredConsts.Action.InventoryPickedItem_DropItem, "InputActions.SelectedItem.DropItem"), // Drop
				new GlyphBinding(RewiredConsts.Action.InventoryPickedItem_Cancel, "InputActions.SelectedItem.Cancel"), // Cancel
				new GlyphBinding(RewiredConsts.Action.ContextMenu_ContextMenuConfirm, "InputActions.BattleDefaultState.ConfirmSkill"),  // ConfirmSkill
				new GlyphBinding(RewiredConsts.Action.ContextMenu_ContextMenuClose, "InputActions.SplitItem.Cancel"), // Cancel
				new GlyphBinding(RewiredConsts.Action.DialogueSelection_ConfirmDialogSelection, "Misc.Confirm") // ConfirmAction
			};

			// Combat view supplies the placeholder panels that InitUiController reparents new
			// views under and then destroys.
			mCombatUI = new CombatUIView(scene);
			// Registers shortcuts first, so mShortcuts exists when SetupStates hands it to the
			// busy states.
			SetupInputActions();

			InitUiAndStates();
			// Bind reads the state machine's CurrentState and the registered states, so it runs
			// after the UI and states are built.
			Bind();

			if (mCampaignLayer != null)
			{
				// Unsubscribed in Dispose under the same null check.
				mCampaignLayer.CloseVictoryWindow += OnCloseVictoryWindow;
			}

			mInventoryManager.CreateInput(mGameworldInstance, mSelection, mInputManager, mCombatUI.SplitItemScreen);
			// Sets the global audio parameter to the game state; Dispose pops the same parameter.
			mAudioManager.Push(Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters.@global, Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters.GlobalState.game);

			// Right-button clicks and drags are reported to OnRightMouseClick with a flag telling
			// whether the press was a drag.
			mRightMouseDrag = new MouseButtonDragController(inputController, inputController.Mouse.MouseInputBehavior.RightButton,
				OnRightMouseClick); 
		}

		/// <summary>
		/// Acts only while the defeat or victory state is on top: hides the battle-end overlay and
		/// records on the campaign layer that the end window was open.
		/// </summary>
		private void OnCloseVictoryWindow()
		{
			if (mStateMachine.CurrentState.Value == mStateBattleOutcomeDefeat ||
			    mStateMachine.CurrentState.Value == mStateBattleOutcomeVictory)
			{
				mBattleEndUiController.Show(false);
				mCampaignLayer.EndWindowWasOpen = true;
			}
		}

		/// <summary>
		/// Closes the inventory and marks selection busy before pushing the waiting state, so no
		/// inventory or selection input remains open while other players finish;
		/// AllPlayerReadyEvent reverses each step.
		/// </summary>
		public void On(WaitForAllPlayerEvent eventData)
		{
			mInventoryManager.CloseInventory();
			mSelection.OnBusy();
			mStateMachine.PushState(mStateWaitForAllPlayer, "WaitForAllPlayerEvent");
			UpdateGamePlayActive();
		}

		public void On(AllPlayerReadyEvent eventData)
		{
			mMultiplayerManager?.SetWaitingForReady(false);
			mCampaignLayer.SystemLayer?.CloseCurrentPlatformNotification();
			// Pops the state pushed by WaitForAllPlayerEvent, so the two events must arrive in
			// pairs.
			mStateMachine.PopState("AllPlayerReadyEvent");
			mSelection.OnReady();
			// Passes true so a running application load does not hold gameplay inactive at this
			// point.
			UpdateGamePlayActive(true);
		}

		public void On(DialogueStartEvent eventData)
		{
			// Dialogues that do not pause gameplay leave selection, inventory and state stack
			// untouched.
			if (eventData.PauseGameplayUntilCompleted)
			{
				mSelection.OnBusy();
				mInventoryManager.CloseInventory();
				mStateMachine.PushState(mStateDialogueScope, "DialogueStartEvent");
			}
		}

		/// <summary>
		/// Mirrors DialogueStartEvent: the dialogue state is popped only for pausing dialogues, and
		/// selection is made ready only when no cutscene follows, leaving it busy for the cutscene.
		/// </summary>
		public void On(DialogueEndEvent eventData)
		{
			if (eventData.PauseGameplayUntilCompleted)
			{
				mStateMachine.PopState("DialogueEndEvent");
				if (!eventData.TriggersCutscene)
				{
					mSelection.OnReady();
				}
			}

			// Checked apart from the pause flag, so a restart point can follow any dialogue.
			if (eventData.CreateNewRestartPointAfterDialog)
			{
				mGameworldInstance.VisualizationItemFactory.CreateRestartPoint();
			}
		}

		private void SetupInputActions()
		{
			// Skill keys 1 to 9 select skillbar indices 0 to 8 and key 0 selects index 9; the
			// other skill shortcuts select by fixed id or by tag.
			mShortcuts = mInputManager.Register(
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SelectSkill0, data => mSkillbarUIController.SelectSkillByIndex(9)),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SelectSkill1, data => mSkillbarUIController.SelectSkillByIndex(0)),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SelectSkill2, data => mSkillbarUIController.SelectSkillByIndex(1)),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SelectSkill3, data => mSkillbarUIController.SelectSkillByIndex(2)),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SelectSkill4, data => mSkillbarUIController.SelectSkillByIndex(3)),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SelectSkill5, data => mSkillbarUIController.SelectSkillByIndex(4)),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SelectSkill6, data => mSkillbarUIController.SelectSkillByIndex(5)),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SelectSkill7, data => mSkillbarUIController.SelectSkillByIndex(6)),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SelectSkill8, data => mSkillbarUIController.SelectSkillByIndex(7)),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SelectSkill9, data => mSkillbarUIController.SelectSkillByIndex(8)),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SwitchToStanceProne, data => mSkillbarUIController.SelectSkillById(69)),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SwitchToStanceCombat, data => mSkillbarUIController.SelectSkillById(68)),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SwitchToReload, data => mSkillbarUIController.SelectSkillByTag("Reload")),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SwitchToOverwatch, data => mSkillbarUIController.SelectSkillByTag("OverwatchSkill")),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SwitchToWhistle, data => mSkillbarUIController.SelectSkillByTag("Whistle")),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SwitchToBurst, data => mSkillbarUIController.SelectSkillByTag("BurstSkill")),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SwitchToFullAuto, data => mSkillbarUIController.SelectSkillByTag("FullAuto")),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_SwitchToToggleStance, data => mSkillbarUIController.SelectSkillByTag("Stance")),
				new InputActionDelegate(RewiredConsts.Action.BattleAllSkillModes_CycleWeapons, data => mSelection.NextEquippableItem()),
				new InputActionDelegate(RewiredConsts.Action.BattleAllSkillModes_ExitSkillMode, data => mSelection.ExitSkillMode()),
				new InputActionDelegate(RewiredConsts.Action.BattleAllSkillModes_NextSkillConfig, data => {}),
				new InputActionDelegate(RewiredConsts.Action.BattleAllSkillModes_ConfirmIfHovered, ConfirmIfHovered),
				new InputActionDelegate(RewiredConsts.Action.BattleAllSkillModes_Confirm, data => mSelection.ConfirmSkillMode()),
				new InputActionDelegate(RewiredConsts.Action.BattleAllSkillModes_CycleSkillConfig, data => mSelection.CycleSkillConfiguration()),
				new InputActionDelegate(RewiredConsts.Action.BattleAllSkillModes_PreviousSkillConfig, data => {}),
				new InputActionDelegate(RewiredConsts.Action.BattleAllSkillModes_SwitchToNextSkill, data => mSkillbarUIController.ChangeSkill(+1)),
				new InputActionDelegate(RewiredConsts.Action.BattleAllSkillModes_SwitchToPreviousSkill, data => mSkillbarUIController.ChangeSkill(-1)),
				new InputActionDelegate(RewiredConsts.Action.BattleAllSkillModes_SwitchWeaponToMelee, data => SwitchWeaponToMelee()),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_Interact, data => Interact()),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_EndTurnHold, data => mEndTurnUIController.EndTurn()),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_EndTurn, data => mEndTurnUIController.EndTurn()),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_CycleWeapons0, data => mSelection.NextEquippableItem()),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_EnterSkillMode, data => mSkillbarUIController.SelectSkillByIndex(0)),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_NextMerc, data =>
					{
						// Whether the camera moves to the newly selected agent comes from the
						// AutoFocusCharacterOnSelect gameplay setting being Enabled.
						mSelection.SelectNextControllableAgent(mSettingsViewModel.GameplaySettingsViewModel.AutoFocusCharacterOnSelect.Value.Type == SettingsEnabledDefinition.DefinitionType.Enabled);
					}),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_PreviousMerc, data =>
					{
						mSelection.SelectPreviousControllableAgent(mSettingsViewModel.GameplaySettingsViewModel.AutoFocusCharacterOnSelect.Value.Type == SettingsEnabledDefinition.DefinitionType.Enabled);
					}),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_OpenCoopPingMenu, data => {}),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_OpenWeaponList, data => {}),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_SwitchWeaponToMelee0, data => SwitchWeaponToMelee()),
				new InputActionDelegate(RewiredConsts.Action.BattleCycleTargets_BattleNextTarget, data => mSelection.SelectNextTarget()),
				new InputActionDelegate(RewiredConsts.Action.BattleCycleTargets_BattlePreviousTarget, data => mSelection.SelectPreviousTarget()),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_CycleMovementMode, data => mSelection.CycleMovementMode()),
				new InputActionDelegate(RewiredConsts.Action.BattleOpenMenu_QuickSave, data =>
				{
					// Saves, then confirms with a localized alert through the dialogue system.
					mBattleViewModel.CampaignViewModel.SaveQuick();
					mGameworldInstance.MetaSystemsContext.DialogueSystem.ShowAlert(mGameworldInstance, LocalizationManager.Translate("Alerts.GameSaved"));
				}),
				new InputActionDelegate(RewiredConsts.Action.BattleOpenMenu_QuickLoad, data =>
				{
					// Loading first quits the running campaign and only in the quit callback loads
					// the latest save; with no save an alert is shown instead.
					var latestSavegame = mCampaignLayer.ProfileLayer.SavegameManager.GetLatestSavegame(); 

					if (latestSavegame.IsNotEmpty())
					{
						mBattleViewModel.CampaignViewModel.OptionsMenu.QuitCampaign(() =>
						{
							mBattleViewModel.CampaignViewModel.OptionsMenu.LoadCampaign(latestSavegame);
						});
					}
					else
					{
						mGameworldInstance.MetaSystemsContext.DialogueSystem.ShowAlert(mGameworldInstance, LocalizationManager.Translate("Alerts.NoQuickSaveAvailable"));
					}
				}
			)) as InputActionCollection;
			
			// Second batch of camera, menu, dialogue and debug actions, kept in the inherited
			// mInputActionList rather than in mShortcuts.
			mInputActionList.Add(mInputManager.Register(
				new InputActionDelegate(RewiredConsts.Action.BattleCameraAdvanced_CenterOnMerc, data => mSelection.MoveCameraToEntity(mSelection.ActiveEntity.Entity, mSelection.ActiveEntity.Entity, CameraMovementType.MoveTo)),
				new InputActionDelegate(RewiredConsts.Action.BattleAllSkillModes_ExitSkillModeAndOpenInventory, data => ExitSkillModeAndOpenInventory()),
				new InputActionDelegate(RewiredConsts.Action.BattleAllSkillModes_ExitSkillModeAndOpenMenu, data => ExitSkillModeAndOpenMenu()),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_CameraDown, data => {}),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_CameraLeft, data=> {}),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_CameraUp, data => {}),
				new InputActionDelegate(RewiredConsts.Action.BattleModeInteraction_CameraRight, data => {}),
				new InputActionDelegate(RewiredConsts.Action.BattleOpenMenu_OpenMenu, data => OpenOptionsMenu()),
				new InputActionDelegate(RewiredConsts.Action.BattleCinemaScope_FastForwardDialogue, data => FastForward()),
				new InputActionDelegate(RewiredConsts.Action.InventoryGeneral_CloseInventoryAndOpenMenu, data => CloseInventoryAndOpenMenu()),
				new InputActionDelegate(RewiredConsts.Action.Debug_AIDebugSelection, data => {
					// Grid picking at the mouse position runs only while the active entity is not
					// controlled by this player.
					if (!mSelection.ActiveEntity.IsControlledByMyPlayer)
					{
						var pos = mInputController.InputUnityFunctionWrapper.MousePosition;
						mInteractionServices.GridPicker.PickAt(pos);
					}
				}),
				new InputActionDelegate(RewiredConsts.Action.BattleAll_DebugSkillConfigCycle, data => mSelection.CycleSkillConfiguration())
			));
		}

		/// <summary>
		/// Confirms only when the pointer is not over blocking GUI, so clicks on UI panels do not
		/// also confirm the hovered target.
		/// </summary>
		private void ConfirmIfHovered(IInputEventArgs data)
		{
			if (!mOverGuiCheck.OverGuiCheck().IsBlocking())
			{
				mSelection.ConfirmSkillModeIfHovered();
			}
		}

		private void FastForward()
		{
			if (mGameworldInstance.MetaSystemsContext.DialogueSystem != null)
			{
				mGameworldInstance.MetaSystemsContext.DialogueSystem.FastForward();
			}
		}

		/// <summary>
		/// Creates each view, reparents it under the parent of the matching placeholder in
		/// mCombatUI, then destroys the placeholders at the end. Order matters: the skillbar
		/// controller must exist before the movement-mode, end-turn and enemy-panel controllers use
		/// it, the target zone controller before target info and cursor position take its
		/// IsVisible, and target info before its layer is read for the aiming icon.
		/// </summary>
		protected override void InitUiController()
		{
			base.InitUiController();

			mGlyphBarUiController = new GlyphBarUiController(mCombatUI.InputActionInfoPanel.gameObject.transform.parent.transform,
				mBattleViewModel.Selection, mInputManager, mGlyphInfoBarEntries);

			var weaponPanelView = new WeaponPanelView();
			weaponPanelView.gameObject.transform.SetParent(mCombatUI.WeaponPanel.gameObject.transform.parent, false);

			var menuBar = new MenuBarPanelView();
			menuBar.gameObject.transform.SetParent(mCombatUI.MenuBarPanel.gameObject.transform.parent, false);

			var skillsView = new SkillsView();
			skillsView.gameObject.transform.SetParent(mCombatUI.SkillbarPanel.gameObject.transform, false);
			// The skills view's confirm button calls the same selection method as the confirm
			// action.
			skillsView.ConfirmButton.Button.onClick.AddListener(mSelection.ConfirmSkillMode);

			mChangeMovementModeUIController = new BattleChangeMovementModeUIController(skillsView.StanceSkillGroup.RectTransform.parent,
				mBattleViewModel.Selection, mInputManager);

			skillsView.StanceSpacing.CloneAndActivate();
			var actionPointsUIController = new ActionPointsUIController(skillsView.ActionPoint,skillsView.RagePoint, mBattleViewModel.Selection);

			mSkillbarUIController = new SkillbarUIController(
				mGameworldInstance,
				skillsView,
				actionPointsUIController,
				mBattleViewModel,
				mInputManager,
				SkillGroupConfig.BattleSkillGroupSetup, 
				mGameworldInstance.SkillSystem,
				mMultiplayerManager,
				mVisualEntityRegistry,
				mGlyphBarUiController);

			// Init is given the skillbar controller, which exists only from the line above.
			mChangeMovementModeUIController.Init(mSkillbarUIController);

			var endTurnSkillGroupView = new SkillGroupView();
			endTurnSkillGroupView.gameObject.transform.SetParent(skillsView.EndTurnSkillGroup.RectTransform.parent, false);

			// The same skill id is used for the end-turn view model and passed to the end-turn
			// controller, so both must refer to one skill.
			var skillViewModel = UIElementViewModel.FromSkill(mGameworldInstance.StaticData.GameData.Skills[38]);

			mEndTurnUIController = new BattleEndTurnUiController(endTurnSkillGroupView.RectTransform,
				mBattleViewModel.Selection, mInputManager, skillViewModel, 38, mGameworldInstance.SkillSystem);

			mEndTurnUIController.Init(mSkillbarUIController);

			var squadPanelView = new SquadPanelView();
			squadPanelView.gameObject.transform.SetParent(mCombatUI.SquadPanel.gameObject.transform.parent.transform, false);

			var turnIndicatorPanelView = new TurnIndicatorPanelView();
			turnIndicatorPanelView.gameObject.transform.SetParent(mCombatUI.TurnIndicatorPanel.gameObject.transform.parent.transform, false);

			mMouseCursorController = new BattleMouseCursorController(mInputController, mBattleViewModel.Selection, mInputManager);

			mBattleEntityMarkerUIController = new BattleEntityMarkerUIController(mCombatUI.EntityMarkerPanel,
				mCameraController.UiCamera,
				mBattleViewModel.AllCharacters,
				mBattleViewModel.Selection,
				mUiManager,
				mBattleViewModel.UpdateDispatcher,
				mVisualEntityRegistry);

			mWeaponUIController = new BattleWeaponUIController(weaponPanelView, mBattleViewModel.Selection, mGameworldInstance,
				mInputManager, mVisualEntityRegistry);

			mSquadPanelUIController = new SquadPanelUIController(squadPanelView, mBattleViewModel.PlayerBattleCharacters, mSettingsViewModel,
				mBattleViewModel.Selection, mInventoryManager, mInputManager, mGameworldInstance);

			mEnemyPanelUIController = new BattleEnemyPanelUIController(mCombatUI.EnemiesPanel, mBattleViewModel,
				mChanceForSuccessData, mInputManager, mVisualEntityRegistry, mSkillbarUIController);

			mTargetZoneUiController = new TargetZoneUiController(mCombatUI.TargetSkillCostPanel, mCameraController.UiCamera, 
				mBattleViewModel.Selection, mVisualEntityRegistry, mInputManager, mUiManager);

			mTargetInfoUIController = new BattleTargetInfoUIController(mCombatUI.TargetSkillCostPanel,
				mGameworldInstance.RuntimeGrid, mBattleViewModel.Selection, mTargetZoneUiController.IsVisible, mBattleViewModel);

			mFloatingTextUIController = new BattleFloatingTextUIController(mCombatUI.FloatingTextPanel, mFloatingTextManager,
				mCameraController.UiCamera, mCoroutineService);

			mBattleEndUiController = new BattleEndUiController(mCombatUI.BattleEndOverlayPanel.gameObject, mCombatUI.BattleEndOverlayPanel, mUiManager, mInputManager,
				mBattleViewModel.CampaignViewModel, mAudioManager, mGameworldInstance);

			// Uses mOptionsUiController, which comes from the base class.
			mLeaveMissionUIController = new BattleLeaveMissionUIController(mOptionsUiController, mGameworldInstance, mMultiplayerManager, mSelection);

			mTurnIndicatorUIController = new TurnIndicatorUIController(turnIndicatorPanelView, mBattleViewModel);

			mMenuBarUiController = new MenuBarUiController(menuBar, mInputManager, mBattleViewModel.CampaignViewModel,
				this, mSelection);

			mBattleObjectivesUiController = new BattleObjectivesUiController(mCombatUI.ObjectivesPanel, mBattleViewModel.BattleObjectives);

			mBattleWaitForAllPlayerController = new BattleWaitForAllPlayerController(turnIndicatorPanelView);

			mCursorPositionUIController = new BattleCursorPositionUiController(mSelection, 
				mCombatUI.TargetSkillCostPanel, mVisualEntityRegistry, mTargetZoneUiController.IsVisible);

			mBarkUIController = new BarkUIController(mBattleViewModel.AllVisualEntities);

			// The aiming icon is placed on the same UI layer as the target info panel.
			var layerOfObject = mUiManager.GetLayerOfObject(mTargetInfoUIController.GameObject);
			mAimingIconUiController = new BattleAimingIconUiController(new AimingIconView(),
					mCameraController.UiCamera, mSelection, mGameworldInstance.RuntimeGrid, layerOfObject, mVisualEntityRegistry);

			mTooltipUIController = new TooltipUiController(mCombatUI.TooltipAnchor.RectTransform, mGameworldInstance, mSelection,
				mBattleViewModel.UpdateDispatcher);

			// The inventory manager shares this tooltip controller, which Dispose disposes and
			// clears.
			mInventoryManager.SetTooltipController(mTooltipUIController);

			var highLayer = mUiManager.GetLayer(PrivivioUILayerId.High);

			mContextMenuController = new BattleContextMenuController(highLayer, mUiManager, mSelection, mInputController, mInputManager);

			mGlyphUpdater = new BattleGlyphUpdater(mSelection, mGlyphBarUiController,
				mGameworldInstance.StaticData, mInputManager);

			// The placeholders are destroyed only after every new view has been reparented under
			// their parents.
			GameObject.Destroy(mCombatUI.SkillbarPanel.Skills.gameObject);
			GameObject.Destroy(mCombatUI.SquadPanel.gameObject);
			GameObject.Destroy(mCombatUI.TurnIndicatorPanel.gameObject);
			GameObject.Destroy(mCombatUI.InputActionInfoPanel.gameObject);
			GameObject.Destroy(mCombatUI.WeaponPanel.gameObject);
			GameObject.Destroy(mCombatUI.MenuBarPanel.gameObject);

			skillsView.APSpacing.gameObject.SetActive(false);
			skillsView.RageSpacing.gameObject.SetActive(false);
			skillsView.StanceSpacing.gameObject.SetActive(false);
			skillsView.EndTurnSpacing.gameObject.SetActive(false);
			mCombatUI.SplitItemScreen.gameObject.SetActive(false);
		}

		private void CloseInventoryAndOpenMenu()
		{
			// Busy is read before closing the inventory, so the decision rests on the state before
			// the close.
			var wasBusy = mSelection.IsBusy.Value;
			mInventoryManager.CloseInventory();
			if (!wasBusy)
			{
				// Opening the menu is wrapped as a visualization item and published inside a
				// visualization unit scope, so it goes through the visualization publisher rather
				// than running at once.
				var action = new ActionAsVisualizationItem(OpenOptionsMenu);
				using (new VisualizationUnitPublisher(mGameworldInstance))
				{
					mGameworldInstance.VisualizationPublisher.Publish(action);
				}
			}
		}

		private void ExitSkillModeAndOpenMenu()
		{
			mSelection.ExitSkillMode();
			OpenOptionsMenu();
		}

		private void ExitSkillModeAndOpenInventory()
		{
			mSelection.ExitSkillMode();
			OpenInventory(false);
		}

		private void SwitchWeaponToMelee()
		{
			mInventoryManager.Input.SwitchToMelee();
		}

		private void OnRightMouseClick(bool wasDrag)
		{
			// A drag leaves the flag false, so Interact returns early with a mouse; e.g. a
			// right-button drag to move the camera opens no context menu.
			mInteractClicked = !wasDrag;
			Interact();
		}

		protected override void GotoFirstState()
		{
			// The default battle state is the first state on the stack.
			mStateMachine.PushState(mStateDefault, "GotoFirstState");
		}

		protected override void SetInputMap()
		{
			mInputManager.ChangeMap(BattleInputMaps.BattleModeInteraction);
		}

		public override void ToggleOptionsMenu()
		{
			// With a mouse, the options menu is not toggled while a non-default skill is active.
			if (mInputManager.HasMouseController() && !mSelection.ActiveEntity.ActiveSkill.IsDefaultSkillSelected)
			{
				return;
			}

			base.ToggleOptionsMenu();
		}

		private void Interact()
		{
			// With a mouse, continues only after a non-drag right-click outside skill mode; with
			// other controllers this check is skipped.
			if (mInputManager.HasMouseController()
			    && (!mInteractClicked || mSelection.SkillMode.Value != SkillMode.Undefined))
			{
				return;
			}

			// Cleared before the later checks, so a click whose target is missing or off the grid
			// is not reused by the next Interact.
			mInteractClicked = false;

			// Uses the last mouse-position evaluation of the active skill; with none, there is no
			// target to build a menu for.
			var result = mBattleViewModel.Selection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;
			if (result == null)
			{
				return;
			}

			var coordinate = result.TargetPosition;
			if (!mGameworldInstance.RuntimeGrid.IsPositionOnGrid(coordinate))
			{
				return;
			}

			mContextMenuController.Open();
		}

		public override bool CloseInventory()
		{
			// The context menu is closed only when the base class actually closed the inventory; a
			// refusal is passed on as false.
			if (!base.CloseInventory())
			{
				return false;
			}

			mContextMenuController.Close();
			return true;
		}

		public override void Dispose()
		{
			base.Dispose();
			// Releases the state machine and input map locks taken when a cinematic began.
			if (mInCinematicState)
			{
				OnCinematicScopeChanged(false);
			}

			if (mCampaignLayer != null)
			{
				mCampaignLayer.CloseVictoryWindow -= OnCloseVictoryWindow;
			}
			
			// Pops the global audio state pushed in the constructor.
			mAudioManager.Pop<Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters.GlobalState>(Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters.@global);
			mStateMachine.Dispose();
			mBindingRepository.Dispose();
			mTempBindingRepository.Dispose();
			mTargetZoneUiController.Dispose();
			// Removes the two handlers added in Bind.
			mBattleViewModel.Selection.ActiveTeam.OnActiveTeamChanged -= OnActiveTeamChanged;
			mBattleViewModel.Selection.ActiveEntity.OnActiveEntityChanged -= this.OnActiveEntityChanged;
			mContextMenuController?.Dispose();
			mContextMenuController = null;
			mTooltipUIController?.Dispose();
			mTooltipUIController = null;
			mRightMouseDrag.Dispose();
			mShortcuts?.Dispose();
			mGlyphUpdater?.Dispose();
		}

		private void OnActiveEntityChanged(object sender, EventArgs e)
		{
			// Clearing drops the binding to the previous entity's action points, so only the
			// current entity can trigger CheckForNoAp.
			mTempBindingRepository.Clear();
			RENSAREN.Client.Visualization.ISkillVisualEntity visualEntity = mSelection.ActiveEntity.VisualEntity as RENSAREN.Client.Visualization.ISkillVisualEntity;
			// Entities whose visual is not an ISkillVisualEntity get no action-point binding.
			if (visualEntity != null)
			{
				mTempBindingRepository.Bind(visualEntity.SceneTypeViewModel.ActionPoints, CheckForNoAp);
			}
			mTempBindingRepository.Initialize();
			UpdateGamePlayActive();
		}

		/// <summary>
		/// In multiplayer, once none of this player's entities have standard actions left, the wait
		/// overlay is shown, waiting-for-ready is set and the glyph bar hidden; otherwise the glyph
		/// bar returns and the overlay is hidden. In every game the end-turn control blinks only
		/// when exactly 1 action point remains, e.g. 2 gives no blink, 1 blinks, 0 stops it.
		/// </summary>
		private void CheckForNoAp(int actionPoints)
		{
			if (mMultiplayerManager.IsMultiplayerGame)
			{
				if (!mSelection.HasAnyOfMyControlledEntitiesStandardActionsLeft())
				{
					mBattleWaitForAllPlayerController.Show(true);
					mMultiplayerManager.SetWaitingForReady(true);
					mGlyphBarUiController.Show(false);
					UpdateGamePlayActive();
				}
				else
				{
					mGlyphBarUiController.Show(true);
					mBattleWaitForAllPlayerController.Show(false);
				}
			}
			mEndTurnUIController.Blink(actionPoints == 1);
		}

		private void Bind()
		{
			mBindingRepository.Bind(mBattleViewModel.BattleResult, OnBattleOutcome);
			// Plain event subscriptions, removed in Dispose.
			mBattleViewModel.Selection.ActiveTeam.OnActiveTeamChanged += OnActiveTeamChanged;
			mBattleViewModel.Selection.ActiveEntity.OnActiveEntityChanged += this.OnActiveEntityChanged;
			mBindingRepository.Bind(mBattleViewModel.InActionIsBusy, OnInActionIsBusyChanged);
			mBindingRepository.Bind(mSelection.IsBusy, OnIsBusyChanged);
			mBindingRepository.Bind(mSelection.InputIsBusy, OnInputIsBusyChanged);
			mBindingRepository.Bind(mBattleViewModel.CinematicScopeEnabled, OnCinematicScopeChanged);
			// Every state change recomputes the gameplay-active flag.
			mBindingRepository.Bind(mStateMachine.CurrentState, value =>
			{
				UpdateGamePlayActive();
			});
			mBindingRepository.Bind(mBattleViewModel.TutorialWindowOpen, OnTutorialWindowOpen);

			// Sets the flag only after Initialize, so the guarded handlers skip anything delivered
			// during initialization.
			mBindingRepository.Initialize();
			mBindingsInitialized = true;
		}
		
		private void OnTutorialWindowOpen(bool open)
		{
			if (!mBindingsInitialized)
			{
				return;
			}

			mTutorialWindowOpen = open;
			UpdateGamePlayActive();
		}

		private void UpdateGamePlayActive(bool ignoreLoading = false)
		{
			// True only on the first call after the options state was replaced on top by the busy
			// state; mPreviousState is overwritten at the end, so the next call clears it.
			bool unlockedDuringOptions = mPreviousState == mStateOptions && mStateMachine.CurrentState.Value == mStateIsBusy;
			// Only the call from AllPlayerReadyEvent ignores loading.
			bool loading = !ignoreLoading && Platform().Application.IsLoading;
			// Gameplay is active only in states other than the outcome, options, other-player
			// options, dialogue and pre-first-turn states, with no cinematic, tutorial window or
			// wait overlay, autosave allowed for the level, not loading, and the restart-level
			// save done; any one failing condition makes it false.
			bool isGamePlayActive =
				!mInCinematicState &&
				mStateMachine.CurrentState.Value != mStateBattleOutcomeDefeat &&
				mStateMachine.CurrentState.Value != mStateBattleOutcomeVictory &&
				mStateMachine.CurrentState.Value != mStateOptions &&
				mStateMachine.CurrentState.Value != mStateOptionsOtherPlayer &&
				mStateMachine.CurrentState.Value != mStateDialogueScope &&
				mStateMachine.CurrentState.Value != mStatePreFirstTurn &&
				!mGameworldInstance.LevelInformations.DisallowAutosave &&
				!loading &&
				!unlockedDuringOptions &&
				!mTutorialWindowOpen &&
				!mBattleWaitForAllPlayerController.IsControllerActive &&
				mGameworldInstance.RestartLevelSaveDone;

			// The flag is written on every call, whether or not it changed.
			mMultiplayerManager.IsGamePlayActive = isGamePlayActive;
			
			if (isGamePlayActive != mOldIsActive)
			{
				mOldIsActive = isGamePlayActive;
			}

			mPreviousState = mStateMachine.CurrentState.Value;
		}

		private void OnCinematicScopeChanged(bool enabled)
		{
			if (!mBindingsInitialized)
			{
				return;
			}

			mInCinematicState = enabled;
			UpdateGamePlayActive();

			// The post-processing component may be absent; the calls below are skipped then.
			var postProcessingAccess = Camera.main.GetComponent<IPostProcessingAccess>();
			if (enabled)
			{
				// Entering a cinematic locks the state machine to the cinema state and the input
				// map stack to only the cinema map, and turns the vignette and its color tween
				// off.
				mStateMachine.SetLockStateMachine(mStateCinemaScope, "OnCinematicScopeChanged");
				mInputManager.LockMapStack(new[] { BattleInputMaps.BattleCinemaScope });
				postProcessingAccess?.SetVignette(false);
				postProcessingAccess?.SetVignetteColorTween(false);
			}
			else
			{
				// Unlocking undoes the two locks in reverse order.
				mInputManager.UnlockMapStack();
				mStateMachine.UnlockStateMachine("OnCinematicScopeChanged");
			}
		}

		private void OnIsBusyChanged(bool isBusy)
		{
			// Busy changes are ignored while a team is assigned and not controlled by the player,
			// so only the player's turn or an unassigned team pushes or pops the busy state.
			if (!mBattleViewModel.Selection.ActiveTeam.IsControlledByPlayer && !mBattleViewModel.Selection.ActiveTeam.NoActiveTeamAssigned())
			{
				return;
			}

			// Each true pushes and each false pops, relying on the bound value alternating to keep
			// the stack balanced.
			if (isBusy)
			{
				mStateMachine.PushState(mStateIsBusy, "OnIsBusyChanged");
			}
			else
			{
				mStateMachine.PopState("OnIsBusyChanged");
			}
		}

		private void OnInputIsBusyChanged(bool isInputBusy)
		{
			if (mBattleViewModel.Selection.ActiveTeam.IsControlledByPlayer)
			{
			}
		}

		private void OnInActionIsBusyChanged(bool isBusy)
		{
			if (!mBindingsInitialized)
			{
				return;
			}

			// Same push-pop pairing as OnIsBusyChanged, but only during player-controlled turns
			// and after binding is initialized.
			if (!mBattleViewModel.Selection.ActiveTeam.IsControlledByPlayer)
			{
				return;
			}

			if (isBusy)
			{
				mStateMachine.PushState(mStateInActionIsBusy, "OnInActionIsBusyChanged");
			}
			else
			{
				mStateMachine.PopState("OnInActionIsBusyChanged");
			}
		}

		protected override AUserInterfaceState CreateInventoryState()
		{
			// The inventory state keeps the menu bar, squad panel, objectives and barks active.
			return new BattleUIState("Inventory")
			{
				mMenuBarUiController,
				mSquadPanelUIController,
				mBattleObjectivesUiController,
				mBarkUIController,
			};
		}

		/// <summary>
		/// Each state is built from the controllers active in it. Both busy states receive
		/// mShortcuts, which therefore must be registered before this runs.
		/// </summary>
		protected override void SetupStates()
		{
			mStateIsBusy = new BattleUIStateIsBusy("IsBusy", mShortcuts, mInputManager)
			{
				mMenuBarUiController,
				mSquadPanelUIController,
				mBattleObjectivesUiController,
			};

			mStateInActionIsBusy = new BattleUIStateIsBusy("InActionIsBusy", mShortcuts, mInputManager)
			{
				mMenuBarUiController,
				mSquadPanelUIController,
				mBattleObjectivesUiController,
			};

			mStatePreFirstTurn = new BattleUIState("PreFirstTurn")
			{
				mMouseCursorController,
				mBattleEntityMarkerUIController,
				mTargetInfoUIController,
				mCursorPositionUIController,
				mFloatingTextUIController,
			};

			mStateDefault = new BattleUIState("BattleDefault")
			{
				mMouseCursorController,
				mBattleEntityMarkerUIController,
				mSkillbarUIController,
				mWeaponUIController,
				mSquadPanelUIController,
				mEnemyPanelUIController,
				mTargetInfoUIController,
				mCursorPositionUIController,
				mAimingIconUiController,
				mEndTurnUIController,
				mChangeMovementModeUIController,
				mFloatingTextUIController,
				mMenuBarUiController,
				mBattleObjectivesUiController
			};

			mStateEnemyTurn = new BattleUIState("EnemyTurn")
			{
				mTurnIndicatorUIController,
				mBattleObjectivesUiController
			};

			mStateBattleOutcomeDefeat = new BattleUIState("Defeat")
			{
				mBattleEndUiController,
				mBarkUIController,
			};

			// The victory state receives the default state as its first argument.
			mStateBattleOutcomeVictory = new BattleUIState(mStateDefault, "Victory")
			{
				mLeaveMissionUIController,
				mBarkUIController
			};

			mStateOptions = new BattleUIStateOptions(mInputManager)
			{
				mOptionsUiController,
				mBarkUIController
			};

			mStateDialogueScope = new BattleUIStateDialogueScope(mInputManager)
			{
				mBattleEntityMarkerUIController,
				mFloatingTextUIController,
				mMenuBarUiController
			};

			mStateCinemaScope = new BattleUIState("CinemaScope")
			{
				mBattleEntityMarkerUIController,
				mFloatingTextUIController,
				mMenuBarUiController
			};

			mStateWaitForAllPlayer = new BattleUIStateWaitForAllPlayer(mInputManager)
			{
				mBattleEntityMarkerUIController,
				mFloatingTextUIController,
				mMenuBarUiController,
				mBattleObjectivesUiController,
				mBattleWaitForAllPlayerController
			};
			
			mStateOptionsOtherPlayer = new BattleUIStateWaitForAllPlayer(mInputManager)
			{
				mBattleEntityMarkerUIController,
				mFloatingTextUIController,
				mMenuBarUiController,
				mBattleObjectivesUiController,
				mBattleWaitForAllPlayerController
			};

			// Only these states are registered with the state machine.
			mStateMachine.Register(mStateIsBusy);
			mStateMachine.Register(mStateInActionIsBusy);
			mStateMachine.Register(mStatePreFirstTurn);
			mStateMachine.Register(mStateDefault);
			mStateMachine.Register(mStateEnemyTurn);
			mStateMachine.Register(mStateBattleOutcomeDefeat);
			mStateMachine.Register(mStateOptions);
			mStateMachine.Register(mStateCinemaScope);
			mStateMachine.Register(mStateDialogueScope);
			mStateMachine.Register(mStateWaitForAllPlayer);
			mStateMachine.Register(mStateOptionsOtherPlayer);
			(mSelection as BattleSelectionManager).SetCurrentUIState(mStateMachine.CurrentState);
		}

		/// <summary>
		/// Undefined means no result yet and is ignored. The defeat state is pushed for both
		/// outcomes; the victory state is then only shown or hidden on top of it, by outcome.
		/// </summary>
		private void OnBattleOutcome(BattleOutcome outcome)
		{
			// Any defined outcome, e.g. Defeat, pushes the defeat state; the victory state is then
			// shown only for Victory.
			if (outcome == BattleOutcome.Undefined)
			{
				return;
			}

			GotoStateBattleOutcomeDefeat(outcome);
			mStateBattleOutcomeVictory.Show(outcome == BattleOutcome.Victory);
		}

		private void GotoStateBattleOutcomeDefeat(BattleOutcome outcome)
		{
			mStateMachine.PushState(mStateBattleOutcomeDefeat, "GotoStateBattleOutcomeDefeat");
			// The end overlay is given the outcome, so one controller serves both results.
			mBattleEndUiController.Show(outcome);
		}

		private void GotoEnemyTurn()
		{
			mStateMachine.PushState(mStateEnemyTurn, "GotoEnemyTurn");
		}

		// callback of active team changed event
		private void OnActiveTeamChanged(object sender, EventArgs eventArgs)
		{
			// Reacts only when control switches between player and non-player; e.g. two AI teams
			// in a row change no state.
			var teamArgs = eventArgs as ActiveTeamChangedEventArgs;
			bool isControlledByPlayer = mBattleViewModel.Selection.ActiveTeam.IsControlledByPlayer;
			if (teamArgs.WasOldTeamControlledByPlayer != isControlledByPlayer)
			{
				// Pops the top state before pushing the state for the new side, so the stack depth
				// stays the same.
				mStateMachine.PopState("OnActiveTeamChanged");

				if (isControlledByPlayer)
				{
					mStateMachine.PushState(mStateDefault, "OnActiveTeamChanged");
				}
				else
				{
					// When control passes away from the player, an open inventory is closed, the
					// enemy-turn state pushed and the vignette turned off.
					if (IsInventoryOpen())
					{
						mInventoryManager.CloseInventory();
					}

					GotoEnemyTurn();

					var postProcessingAccess = Camera.main.GetComponent<IPostProcessingAccess>();
					postProcessingAccess?.SetVignette(false);
					postProcessingAccess?.SetVignetteColorTween(false);
				}

				UpdateGamePlayActive();
			}
		}

		/// <summary>
		/// Hides the system cursor and replaces the mouse controller with a gamepad-driven one,
		/// reusing the behavior and camera.
		/// </summary>
		protected override void SetupGamepadController()
		{
			Cursor.visible = false;
			mInputController.Mouse.Dispose();
			mInputController.Mouse = new GamepadMouseInputController(mInputController.InputUnityFunctionWrapper,
				mInputController.Mouse.MouseInputBehavior, mInputManager) {Camera = mCameraController.Camera};

			// An emulated world cursor spans the screen and starts at its center with a reach of a
			// quarter of the screen height; e.g. at 1920 by 1080 it starts at (960, 540, 0) with a
			// reach of 270.
			if (mInputController.InputUnityFunctionWrapper.MouseCursor is EmulatedWorldMouseCursor emulatedWorldMouseCursor)
			{
				emulatedWorldMouseCursor.ExtendX = new Vector2(0, Screen.width);
				emulatedWorldMouseCursor.ExtendZ = new Vector2(0, Screen.height);
				emulatedWorldMouseCursor.MaxCursorDistFromCenter = Screen.height * 0.25f;
				emulatedWorldMouseCursor.SetPosition(
					new Vector3((emulatedWorldMouseCursor.ExtendX.x + emulatedWorldMouseCursor.ExtendX.y) / 2,
						(emulatedWorldMouseCursor.ExtendZ.x + emulatedWorldMouseCursor.ExtendZ.y) / 2, 0));
			}

			// Camera follows the emulated cursor in gamepad mode.
			mCameraController.IsFollowingCursor = true;

			mInputManager.SetSimulatedCursorVisible(mInputManager.IsSimulatedCursorVisible);
		}

		public void On(BattleObjectivesCompletedEvent eventData)
		{
			mLeaveMissionUIController.Show(true);
		}

		public void On(OptionsMenuEvent eventData)
		{
			if (eventData.Open)
			{
				// The owner of the menu decides the state: this player's own menu pushes the
				// options state, another player's pushes the other-player options state and sets
				// waiting-for-ready.
				if (mSelection.IsControlledByMyPlayer(eventData.Target))
				{
					mStateMachine.PushState(mStateOptions, "OptionsMenuEvent");
				}
				else
				{
					mStateMachine.PushState(mStateOptionsOtherPlayer, "OptionsMenuEvent");
					mMultiplayerManager.SetWaitingForReady(true);
				}
			}
			else
			{
				// Closing pops only when one of the two options states is on top, so a close
				// without a matching open leaves the stack alone.
				if (mStateMachine.CurrentState.Value == mStateOptions || mStateMachine.CurrentState.Value == mStateOptionsOtherPlayer)
				{
					mStateMachine.PopState("OptionsMenuEvent");
					mMultiplayerManager?.SetWaitingForReady(false);
				}
			}
		}

		public void On(MultiplayerPartnerLost eventData)
		{
			// When the partner leaves while their options menu holds this player, that waiting
			// state is popped.
			if (mStateMachine.CurrentState.Value == mStateOptionsOtherPlayer)
			{
				mStateMachine.PopState("MultiplayerPartnerLost");
			}
		}
	}
}
