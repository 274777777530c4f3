/*
 * Builds and runs the in-battle options overlay and, separately, keeps track of the input state of
 * a battle skill mode. OptionsUiController creates the main options panel, player management,
 * settings, save and load panels under one overlay object and puts each controller in its own
 * state of a UIStateMachine; panel callbacks switch between these states. Saving asks before
 * overwriting an existing savegame and offers to delete a corrupted one, while loading and
 * restarting first quit the campaign and then load from its continuation. SkillModus pushes one
 * input map per skill mode onto the input manager, removes it on pop, and chooses targets from the
 * skill's successful targets, the hovered entity or the selection's first target.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Platform;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UIController.Misc;
using RENSAREN.Client.UIController.MenuUI;
using RENSAREN.Client.UIController.OptionsUI;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.Input.UINavigation;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
using RENSAREN.Client.Audio;
using JetBrains.Annotations;
using RENSAREN.Client.Multiplayer;
using RENSAREN.UnityCommons.Input.Glyphs;
using UnityEngine.UI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using Vector2 = UnityEngine.Vector2;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace RENSAREN.Client.UIController.BattleUI
{
	public class OptionsUiController : AnUIController
	{
		private readonly Action mCloseOptionsMenu;
		private readonly ISettingsViewModel mSettingsViewModel;
		private readonly ISelection mSelection;
		private readonly OptionsPanelController mOptionsPanelController;
		private readonly SavegamePanelController mSaveGameController;
		private readonly PlayerManagementPanelController mPlayerManagementPanelController;
		private readonly SavegamePanelController mLoadGameController;
		private readonly SettingsUIController mSettingsUIController;
		/// <summary>
		/// One state per panel; each OptionsUIState holds exactly the controller of its panel, and
		/// changing state switches which one is shown.
		/// </summary>
		private readonly OptionsUIState mStateDefault;
		private readonly UIStateMachine mStateMachine;
		private readonly OptionsUIState mStateSaveGame;
		private readonly OptionsUIState mStateLoadGame;
		private readonly OptionsUIState mStateMultiplayer;
		private readonly OptionsUIState mStateSettings;
		private readonly IUnityUIManager mUiManager;
		private readonly OptionsOverlayPanelView mView;
		private readonly IOptionsMenuViewModel mViewModel;
		private readonly PlayerManagementPanelView mPlayerManagementPanelView;
		private readonly IInputManager mInputManager;
		private readonly IDisposable mInputDelegates;
		private readonly IGameworldInstance mGameWorldInstance;

		/// <summary>
		/// Creates a new overlay view and hands it to the private constructor, which needs the view
		/// before the base call.
		/// </summary>
		public OptionsUiController(IOptionsMenuViewModel viewModel, IUnityUIManager uiManager, IInputManager inputManager, IPlatform platform, string buildVersion,
									ISettingsViewModel settingsViewModel, ISelection selection, IGameworldInstance gameworldInstance, Action closeOptionsMenu)
			: this(new OptionsOverlayPanelView(), viewModel, uiManager, inputManager, platform, buildVersion, settingsViewModel, selection, gameworldInstance, closeOptionsMenu)
		{
		}

		private OptionsUiController(OptionsOverlayPanelView view, IOptionsMenuViewModel viewModel, IUnityUIManager uiManager, IInputManager inputManager, IPlatform platform, string buildVersion,
									ISettingsViewModel settingsViewModel, ISelection selection, IGameworldInstance gameworldInstance, Action closeOptionsMenu)
			: base(view.gameObject)
		{
			mUiManager = uiManager;
			mView = view;
			mViewModel = viewModel;
			mInputManager = inputManager;
			mSettingsViewModel = settingsViewModel;
			mSelection = selection;
			mGameWorldInstance = gameworldInstance;

			mPlayerManagementPanelView = new PlayerManagementPanelView();
			// Passing false to SetParent keeps the panel's local position, rotation and scale
			// instead of its world placement.
			mPlayerManagementPanelView.gameObject.transform.SetParent(mView.gameObject.transform, false);
			// Every sub-panel's back callback returns to the default options state.
			mPlayerManagementPanelController = new PlayerManagementPanelController(mPlayerManagementPanelView, viewModel.PlayerManagementPanelViewModel, platform, inputManager, GotoMainOptionsMenu);

			// The options panel receives this controller's navigation methods as its button
			// callbacks.
			mOptionsPanelController = new OptionsPanelController(mView.OptionsPanel, mSelection, viewModel, inputManager, buildVersion, mGameWorldInstance, closeOptionsMenu,
																GoToSaveGameMenu, GoToLoadGameMenu, GoToMultiplayerMenu, GoToSettings, RestartLevel);

			var settingsPanelView = new OptionsPanelView();
			// Placed under the options panel's parent, and with the one-argument SetParent it
			// keeps its world placement.
			settingsPanelView.gameObject.transform.SetParent(view.OptionsPanel.gameObject.transform.parent);
			mSettingsUIController = new SettingsUIController(platform, settingsPanelView, uiManager, inputManager, mSettingsViewModel, GotoMainOptionsMenu);

			var savePanelView = new SavegamePanelView();
			savePanelView.gameObject.transform.SetParent(mView.gameObject.transform, false);
			// Save and load share the panel type and differ only in view model, caption key and
			// what a click on a savegame does.
			mSaveGameController = new SavegamePanelController(uiManager, inputManager, savePanelView, viewModel.SaveGameViewModel, "OptionsOverlayPanel.SaveButton.Caption", OnSaveGameClicked, GotoMainOptionsMenu);

			var loadPanelView = new SavegamePanelView();
			loadPanelView.gameObject.transform.SetParent(mView.gameObject.transform, false);
			mLoadGameController = new SavegamePanelController(uiManager, inputManager, loadPanelView, viewModel.LoadGameViewModel, "MainMenu.SelectSaveGame", OnLoadGameClicked, GotoMainOptionsMenu);

			// Moves the whole overlay, with all sub-panels created above, onto the Overlay UI
			// layer.
			uiManager.GetLayer(PrivivioUILayerId.Overlay).TransferObject(mView.gameObject);

			mStateMachine = new UIStateMachine("Options");
			mStateDefault = new OptionsUIState("OptionsDefault") { mOptionsPanelController };
			mStateSaveGame = new OptionsUIState("SaveGame") { mSaveGameController };
			mStateLoadGame = new OptionsUIState("LoadGame") { mLoadGameController };
			mStateMultiplayer = new OptionsUIState("Multiplayer") { mPlayerManagementPanelController };
			mStateSettings = new OptionsUIState("Settings") { mSettingsUIController };

			mStateMachine.Register(mStateDefault);
			mStateMachine.Register(mStateSaveGame);
			mStateMachine.Register(mStateLoadGame);
			mStateMachine.Register(mStateMultiplayer);
			mStateMachine.Register(mStateSettings);
			// Init runs only after all five states are registered.
			mStateMachine.Init();

			// Default UI navigation reads the default horizontal and vertical UI axes.
			mView.DefaultUiNavigationComponent.HorizontalInputAxisId = RewiredConsts.Action.Default_UIHorizontal;
			mView.DefaultUiNavigationComponent.VerticalInputAxisId = RewiredConsts.Action.Default_UIVertical;
			mView.DefaultUiNavigationComponent.Initialize(mInputManager, null);

			BindingRepository.Initialize();
		}

		/// <summary>
		/// The load runs in QuitCampaign's continuation, so the current campaign is quit before the
		/// chosen savegame is loaded.
		/// </summary>
		private void OnLoadGameClicked(SavegameBrief brief)
		{
			mViewModel.QuitCampaign(() => mViewModel.LoadCampaign(brief.SavegamePath));
		}

		private void RestartLevel()
		{
			// Same quit-then-load sequence as loading a savegame, but with the fixed name
			// "LevelStart" as the path.
			mViewModel.QuitCampaign(() => mViewModel.LoadCampaign("LevelStart"));
		}

		private void GoToSettings()
		{
			mStateMachine.ChangeState(mStateSettings, "");
		}

		private void GoToLoadGameMenu()
		{
			mStateMachine.ChangeState(mStateLoadGame, "");
		}

		/// <summary>
		/// In the multiplayer or save state it returns to the default state; in the default state
		/// it closes the menu when a close action is given; in the load and settings states it does
		/// nothing.
		/// </summary>
		private void BackAction(Action closeOptionsMenu)
		{
			if (mStateMachine.CurrentState.Value == mStateMultiplayer || mStateMachine.CurrentState.Value == mStateSaveGame)
			{
				GotoMainOptionsMenu();
				return;
			}

			if (mStateMachine.CurrentState.Value == mStateDefault && closeOptionsMenu != null)
			{
				closeOptionsMenu();
			}
		}

		private void OnSaveGameClicked(SavegameBrief brief)
		{
			// A brief with no path is a new slot and is saved at once; one with a path would
			// overwrite an existing savegame, so the player is asked first.
			if (string.IsNullOrEmpty(brief.SavegamePath))
			{
				SaveGame(brief);
				return;
			}

			new ConfirmOrCancelDialogController(mUiManager, mInputManager, "ConfirmOrCancelDialog.Description.OverrideSavegame", () => SaveGame(brief), null, PrivivioUILayerId.Overlay, null);
		}

		private void SaveGame(SavegameBrief brief)
		{
			// On success the overlay returns to the default options state; on error the save panel
			// stays open.
			mViewModel.SaveGameViewModel.SaveGame(brief)
				.Then(result => mStateMachine.ChangeState(mStateDefault, ""))
				.OnError(result =>
				{
					// Errors that are not PlatformExceptions count as SavegameError, which gets no
					// dialog in OnSaveError.
					var error = (result.Error as PlatformException)?.PlatformError ?? PlatformError.SavegameError;
					OnSaveError(brief, error);
				});
		}

		private void OnSaveError(SavegameBrief brief, PlatformError error)
		{
			// Only corrupted storage gets a dialog, offering to delete that savegame; every other
			// error shows nothing here.
			if (error == PlatformError.StorageCorrupted)
			{
				new ConfirmOrCancelDialogController(mUiManager, mInputManager, "ConfirmOrCancelDialog.Description.DeleteCorruptedSavegame", () => mViewModel.SaveGameViewModel.DeleteSavegame(brief), null, PrivivioUILayerId.Overlay, null);
			}
		}

		private void GoToSaveGameMenu()
		{
			mStateMachine.ChangeState(mStateSaveGame, "");
		}

		private void GoToMultiplayerMenu()
		{
			// The player management view model is initialized before its state becomes current.
			mViewModel.PlayerManagementPanelViewModel.Init();
			mStateMachine.ChangeState(mStateMultiplayer, "");
		}

		public override void Show(bool active)
		{
			base.Show(active);

			if (active)
			{
				// Each show starts on the main options page, whichever panel was open before
				// hiding.
				GotoMainOptionsMenu();
				mStateMachine.CurrentState.Value.Show(true);
			}
			else
			{
				// The current state may be unset, hence the null check; the UI selection is
				// cleared so no hidden element stays selected.
				mStateMachine.CurrentState.Value?.Show(false);
				UnityEventSystem.Instance.SetSelectedUIElement(null);
			}
		}

		private void GotoMainOptionsMenu()
		{
			mStateMachine.ChangeState(mStateDefault, "");
		}

		/// <summary>
		/// Base cleanup runs before the state machine and navigation are disposed, and the overlay
		/// object is destroyed last, taking the sub-panel views parented under it.
		/// </summary>
		public override void Dispose()
		{
			mInputDelegates?.Dispose();
			base.Dispose();
			mStateMachine.Dispose();
			mView.DefaultUiNavigationComponent.Dispose();
			UnityEngine.Object.Destroy(mView.gameObject);
		}
	}

	/// <summary>
	/// Only one skill-mode input map is on the stack at a time: pushing a mode pops the previous
	/// map first. Init must run before any member that reads the selection, Dispose included.
	/// </summary>
	public class SkillModus : IDisposable ,ISkillModus
	{
		private readonly IInputController mInputController;
		private readonly IGridPicker mGridPicker;
		private InputMap mCurrentMap;
		private readonly IInputManager mInputManager;
		/// <summary>
		/// Handle of the pushed input map; non-null means a skill mode map is on the stack.
		/// </summary>
		private InputMapObject mMapObject;
		private ISelection mSelection;

		public SkillModus(IInputController inputController, IGridPicker gridPicker, IInputManager inputManager)
		{
			mInputController = inputController;
			mGridPicker = gridPicker;
			mInputManager = inputManager;
			mMapObject = null;
		}

		public void Init(ISelection selection)
		{
			mSelection = selection;
			// Unsubscribed in Dispose.
			mSelection.ActiveEntity.ActiveSkill.OnConfigurationChanged += OnSkillConfigurationChanged;
		}

		public void Dispose()
		{
            mSelection.ActiveEntity.ActiveSkill.OnConfigurationChanged -= OnSkillConfigurationChanged;
		}

		/// <summary>
		/// Needs both a pushed map and a defined mode; ConfirmInstant pushes no map, so it never
		/// counts as active.
		/// </summary>
		public bool IsActive()
		{
			return mMapObject != null && mSelection.SkillMode.Value != SkillMode.Undefined;
		}

		/// <summary>
		/// When a targeted mode is active and no target is chosen, this picks one: a hovered
		/// successful target if any, otherwise the selection's first target. Passing the null
		/// current target skips the previous-target check in GetActiveSkillTarget.
		/// </summary>
		private void OnSkillConfigurationChanged(object sender, EventArgs e)
		{
			var currentTarget = mSelection.CurrentTarget.VisualEntity;
            var canSkillModeInteractWithTargets = SkillModeRequiresTargets(mSelection.SkillMode.Value);
			if (currentTarget == null && IsActive() && canSkillModeInteractWithTargets)
			{
				var newActiveTarget = GetActiveSkillTarget(currentTarget);
			    if (newActiveTarget == null)
			    {
			        newActiveTarget = mSelection.GetFirstTarget();
			    }
                mSelection.SetActiveTargetAndMoveCamera(newActiveTarget);
            }
        }

        public static bool SkillModeRequiresTargets(SkillMode mode)
        {
            // Only Attack and SelectFriendly need a target; every other mode counts as targetless.
            return mode == SkillMode.Attack || mode == SkillMode.SelectFriendly;
        }

		public bool CanBePushed(SkillMode mode)
		{
			IGenericVisualEntity unused;
			return CanBePushed(mode, out unused);
		}

		/// <summary>
		/// Targetless modes can always be pushed with a null target; targeted modes need the
		/// current or hovered entity to be among the skill's successful targets.
		/// </summary>
		private bool CanBePushed(SkillMode mode, out IGenericVisualEntity newTarget)
		{
			if (SkillModeRequiresTargets(mode))
			{
				var currentTarget = mSelection.CurrentTarget.VisualEntity;
				IGenericVisualEntity newActiveTarget = GetActiveSkillTarget(currentTarget);
				newTarget = newActiveTarget;
				return newActiveTarget != null;
			}
			newTarget = null;
			return true;
		}

		public void Push(SkillMode mode)
		{
			IGenericVisualEntity newTarget;
			// The returned flag is not checked here; only the out target is used, and it is null
			// when the mode is targetless or no valid target exists.
			CanBePushed(mode, out newTarget);
			PushInternal(mode, newTarget);
		}

		private void PushInternal(SkillMode mode, IGenericVisualEntity newActiveTarget = null)
		{
			
			// Pops without resetting the mode to Undefined, since the new mode is set right after.
			Pop(false);
			InputMap map = null;
			// The mode is set before the switch, so even an unsupported mode stays recorded after
			// the warning.
			mSelection.SetCurrentSkillMode(mode);
			switch (mode)
			{
				case SkillMode.Attack:
					map = BattleInputMaps.BattleSkillModeAttack;
					mSelection.SetActiveTargetAndMoveCamera(newActiveTarget);
					break;

				case SkillMode.Overwatch:
					map = BattleInputMaps.BattleSkillModeOverwatch;
					break;

				case SkillMode.SelfSelection:
					map = BattleInputMaps.BattleSkillModeSelfSelection;
					// selection is needed for ui - but we do not need showing the normal selection then
					mSelection.SetTargetMode(TargetMode.Active);
					break;

				case SkillMode.AoE:
					map = BattleInputMaps.BattleSkillModeAoE;
					break;

				case SkillMode.SelectFriendly:
					map = BattleInputMaps.BattleSkillModeFriendly;
					mSelection.SetActiveTargetAndMoveCamera(newActiveTarget);
					break;

				case SkillMode.Shadowwalk:
					map = BattleInputMaps.BattleSkillModeShadowwalk;
					break;

				// Pushes no input map, so mMapObject stays null and a later Pop does nothing.
				case SkillMode.ConfirmInstant:
					break;

				case SkillMode.InvalidSkill:
					map = BattleInputMaps.BattleSkillModeInvalid;
					break;

				// Returns before updating the cursor, leaving it as Pop or earlier code left it.
				default:
					Logger.Debug.Warning("SkillModus " + mode + " not supported in skill. If it's a meta gameplay dev skill it's ok." + mSelection.ActiveEntity.ActiveSkill.Skill.Name);
					return;
			}

			if (map != null)
			{
				mMapObject = mInputManager.PushMap(map);
			}
			UpdateSimulatedCursorVisibility(mode);
		}

		/// <summary>
		/// Shows the simulated cursor, then hides it again for targeted modes, where targets are
		/// picked from the skill's target list.
		/// </summary>
		private void UpdateSimulatedCursorVisibility(SkillMode mode)
		{
			mInputManager.SetSimulatedCursorVisible(true);
			if (SkillModeRequiresTargets(mode))
			{
				mInputManager.SetSimulatedCursorVisible(false);
			}
		}

		private bool IsActiveSuccessfullTarget(IGenericVisualEntity visualEntity)
		{
            return mSelection.ActiveEntity.ActiveSkill.SuccessfullTargets.ContainsKey(visualEntity);
		}

		/// <summary>
		/// Prefers the previous target, then the hovered entity, each only if it is a key in the
		/// skill's successful targets; returns null if neither qualifies.
		/// </summary>
		public IGenericVisualEntity GetActiveSkillTarget(IGenericVisualEntity previousActiveTarget)
		{
			if (previousActiveTarget != null && IsActiveSuccessfullTarget(previousActiveTarget))
			{
				return previousActiveTarget;
			}

			if (mSelection.HoveredEntity != null && mSelection.HoveredEntity.VisualEntity != null && IsActiveSuccessfullTarget(mSelection.HoveredEntity.VisualEntity))
			{
				return mSelection.HoveredEntity.VisualEntity;
			}
			return null;
		}

		/// <summary>
		/// Does nothing when no map is pushed; otherwise it restores default target mode, clears
		/// target and decoy and shows the simulated cursor. PushInternal passes false to keep the
		/// mode it is about to replace.
		/// </summary>
		public void Pop(bool setMode = true)
		{
			if (mMapObject != null)
			{
				mInputManager.PopMap(mMapObject);
				mMapObject = null;
                if (setMode)
                {
                    mSelection.SetCurrentSkillMode(SkillMode.Undefined);
                }
                mSelection.SetDefaultTargetMode();
                mSelection.SetCurrentTarget(null);
				mSelection.SetDecoyItem(null);
				mInputManager.SetSimulatedCursorVisible(true);
			}
		}

		/// <summary>
		/// In targeted modes it interacts with the current target; in all other modes it picks the
		/// grid cell under the mouse position.
		/// </summary>
		public void Confirm()
		{
			// For attack and skill modes we want to select a unit
            if (mSelection.CanCurrentSkillModeInteractWithTargets())
			{
                mSelection.InteractWith(mSelection.CurrentTarget.Entity);
                return;
			}

            // For non attack/heal skill we want to select the skills target
            Vector2D position = mInputController.InputUnityFunctionWrapper.MousePosition;
			mGridPicker.PickAt(position);
        }
	}
}
