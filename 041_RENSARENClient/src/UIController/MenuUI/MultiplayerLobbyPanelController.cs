/*
 * Runs the co-op lobby panel. The constructor binds the lobby view model to the view: the
 * host-only start button, the title text, which of the waiting, no-session or player management
 * panels is shown, and player and mercenary rows built from cloned templates. When the view model
 * reports it is ready, control leaves through the load-game or new-game callback, chosen by
 * whether a savegame brief exists. Show registers the gamepad start and leave actions, applies the
 * layout for the current input device and forces the selection onto the local player's toggle;
 * hiding undoes the registration. Connection errors show a platform notification and may reset the
 * lobby and return to the main menu.
 */
namespace RENSAREN.Client.UIController.MenuUI;

using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.Unity.NGUI.DataBinding;
using Codify;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface.PrivivioUI;
using static RENSAREN.Client.UserInterface.MainMenuUIView;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerLobbyPanelController : AnUIController
{
	/// <summary>
	/// Two entries, one per player slot, in the same order as UserIdLocalizationIDs.
	/// </summary>
	public static readonly string[] UserColors = new string[2] { ColorManager.Scheme.MultiplayerPlayer1, ColorManager.Scheme.MultiplayerPlayer2 };

	public static readonly string[] UserIdLocalizationIDs = new string[2] { "Multiplayer.Player1", "Multiplayer.Player2" };

	private readonly Action<bool> mShowMatchmaking;

	private readonly MultiplayerLobbyPanelView mView;

	private readonly IInputManager mInputManager;

	private readonly Action mBackToMainMenu;

	private readonly IMultiplayerLobbyPanelViewModel mViewModel;

	private readonly IPlatform mPlatform;

	/// <summary>
	/// Toggle of the local player's group, set in OnPlayerAdded. It is the target of
	/// UpdateSelectedButton and stays null until a local player row exists.
	/// </summary>
	private GameObject mDefaultButton;

	private readonly MenuGlyphBarUiController mMenuGlyphBarUiController;

	/// <summary>
	/// Start and leave input registrations, present only while the panel is shown.
	/// </summary>
	private IDisposable mInputActionDelegates;

	/// <summary>
	/// Shows or hides the loading overlay; the string names what requested it.
	/// </summary>
	private Action<bool, string> mShowLoading;

	public MultiplayerLobbyPanelController(MultiplayerLobbyPanelView view, IMultiplayerLobbyPanelViewModel viewModel, IPlatform platform, IUnityUIManager uiManager, IInputManager inputManager, Action backToMainMenu, Action selectSavegame, Action<SavegameBrief, int[], int[]> loadGameAction, Action<int, int[], int[], bool> newGameAction, Action<bool, string> showLoading, Action<bool> showMatchmaking)
		: base(view.gameObject)
	{
		mView = view;
		mInputManager = inputManager;
		mBackToMainMenu = backToMainMenu;
		mViewModel = viewModel;
		mPlatform = platform;
		mShowLoading = showLoading;
		mShowMatchmaking = showMatchmaking;
		// The loading overlay stays up from the click until StartGame invokes its completion
		// callback.
		BindingRepository.Click(mView.StartGameButton.JANButton, delegate
		{
			mShowLoading(arg1: true, arg2: "StartGameButton");
			mViewModel.StartGame(delegate
			{
				mShowLoading(arg1: false, arg2: "StartGame");
			});
		});
		BindingRepository.Click(mView.LeaveGameButton.JANButton, delegate
		{
			mBackToMainMenu?.Invoke();
		});
		mView.StartGameButton.Text.Text = LocalizationManager.Translate("MainMenu.MultiplayerCoopPanel.StartGame");
		mView.LeaveGameButton.Text.Text = LocalizationManager.Translate("MainMenu.MultiplayerCoopPanel.LeaveGame");
		mView.WaitingText.Text = LocalizationManager.Translate("MainMenu.MultiplayerCoopPanel.WaitingForSettings");
		mView.NoSessionText.Text = LocalizationManager.Translate("MainMenu.MultiplayerCoopPanel.NoSessionData");
		BindingRepository.Bind(mViewModel.IsMatchmaking, UpdateMatchmaking);
		// Readiness hands off to the caller. With a savegame brief the saved game is loaded;
		// otherwise a new game starts with the chosen difficulty and tutorial setting. Both paths
		// get the mercenary and player id arrays, and a false value does nothing.
		BindingRepository.Bind(mViewModel.IsReadyToStart, delegate(bool value)
		{
			if (value)
			{
				if (mViewModel.SavegameBrief.Value != null)
				{
					loadGameAction(mViewModel.SavegameBrief.Value, mViewModel.Mercenaries, mViewModel.PlayerIds);
				}
				else
				{
					newGameAction(mViewModel.Difficulty.Value, mViewModel.Mercenaries, mViewModel.PlayerIds, mViewModel.SkipTutorial.Value);
				}
			}
		});
		BindingRepository.Bind(mViewModel.SavegameBrief, UpdateSavegameBrief);
		BindingRepository.Bind(mViewModel.IsHost, UpdateHost);
		BindingRepository.Bind(mViewModel.MemberCount, delegate
		{
			UpdateSelectedButton();
		});
		BindingRepository.Bind(mViewModel.CanStart, delegate(bool value)
		{
			mView.StartGameButton.JANButton.interactable = value;
			mMenuGlyphBarUiController.UpdateGlyphVisibility(RewiredConsts.Action.OptionsMenu_StartGame);
			UpdateSelectedButton();
		});
		BindingRepository.Bind(mViewModel.MemberCount, delegate
		{
			UpdateSelectedButton();
		});
		BindingRepository.BindAction(mViewModel.OnLobbyUpdate, delegate
		{
			UpdateLayout();
		});
		BindingRepository.BindAction(mViewModel.OnConnectionError, OnConnectionError);
		// Loading is shown whenever the game state differs from its default value.
		BindingRepository.Bind(mViewModel.GameState, delegate(GameState value)
		{
			mShowLoading(arg1: value != default(GameState), arg2: "GameState");
		});
		// There are three outcomes: lobby data present shows the player management panel, no data
		// but a lobby shows the waiting message, and no lobby shows the no-session message. The
		// Apply glyph follows HasLobbyData, so it is refreshed here.
		BindingRepository.MultiValue(mViewModel.HasLobbyData, mViewModel.Lobby, delegate(bool hasData, Lobby lobby)
		{
			bool hasLobby = lobby != null;
			if (hasData)
			{
				mView.WaitForOtherPlayer.gameObject.SetActive(value: false);
				mView.NoSessionData.gameObject.SetActive(value: false);
				mView.PlayerManagementPanel.gameObject.SetActive(value: true);
			}
			else
			{
				mView.NoSessionData.gameObject.SetActive(!hasLobby);
				mView.WaitForOtherPlayer.gameObject.SetActive(hasLobby);
				mView.PlayerManagementPanel.gameObject.SetActive(value: false);
			}
			mMenuGlyphBarUiController.UpdateGlyphVisibility(RewiredConsts.Action.OptionsMenu_ApplySettings);
		});
		// These two objects are templates cloned by OnPlayerAdded and OnMercAdded, so they are
		// hidden before the hierarchical bindings create rows.
		mView.PlayerManagementPanel.PlayerGroup.gameObject.SetActive(value: false);
		mView.PlayerManagementPanel.MercAssignmentGroupEntry.gameObject.SetActive(value: false);
		BindingRepository.BindHierarchical(mViewModel.PlayerGroups, OnPlayerAdded, OnPlayerRemoved);
		BindingRepository.BindHierarchical(mViewModel.MercAssignments, OnMercAdded, OnMercRemoved);
		// Apply appears when there is lobby data, Leave always appears, and Start appears only
		// when CanStart is true.
		List<GlyphBinding> bindings = new List<GlyphBinding>
		{
			new GlyphBinding(RewiredConsts.Action.OptionsMenu_ApplySettings, "Settings.Apply", () => mViewModel.HasLobbyData.Value),
			new GlyphBinding(RewiredConsts.Action.OptionsMenu_OptionsMenuClose, "MainMenu.MultiplayerCoopPanel.LeaveGame"),
			new GlyphBinding(RewiredConsts.Action.OptionsMenu_StartGame, "MainMenu.MultiplayerCoopPanel.StartGame", () => mViewModel.CanStart.Value)
		};
		mMenuGlyphBarUiController = new MenuGlyphBarUiController(mView.GlyphsAnchor, mInputManager, bindings);
		BindingRepository.Initialize();
	}

	public override void Dispose()
	{
		base.Dispose();
		// Input registrations exist only while the panel is shown, hence the null check.
		mInputActionDelegates?.Dispose();
		mMenuGlyphBarUiController.Dispose();
		mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
	}

	/// <summary>
	/// Gamepad hides the on-screen button group in favour of glyphs, and mouse clears the
	/// selection. Keyboard and gamepad both reselect the default button.
	/// </summary>
	private void OnActiveControllerChanged(InputType inputType)
	{
		switch (inputType)
		{
		case InputType.Joystick:
			mView.MainButtonGroup.gameObject.SetActive(false);
			mView.GlyphsAnchor.gameObject.SetActive(true);
			UpdateSelectedButton();
			break;
		case InputType.Mouse:
			mView.MainButtonGroup.gameObject.SetActive(true);
			mView.GlyphsAnchor.gameObject.SetActive(false);
			UnityEventSystem.Instance.SetSelectedUIElement(null);
			break;
		case InputType.Keyboard:
			mView.MainButtonGroup.gameObject.SetActive(true);
			mView.GlyphsAnchor.gameObject.SetActive(false);
			UpdateSelectedButton();
			break;
		}
	}

	private void OnConnectionError(PlatformError error)
	{
		// A member disconnect returns to the main menu only once the game state is no longer
		// default; before that, only a notification is shown. Lobby closure and every other error
		// abort to the main menu.
		switch (error)
		{
		case PlatformError.LobbyMemberDisconnected:
			ShowError(error, mViewModel.GameState.Value != default(GameState));
			break;
		case PlatformError.LobbyClosed:
			ShowError(error);
			break;
		default:
			ShowError(error);
			break;
		}
	}

	private void ShowError(PlatformError error, bool aboardToMainMenu = true)
	{
		// Aborting resets the view model under a loading overlay, then shows the notification. The
		// return to the main menu happens only when the notification's callback runs.
		if (aboardToMainMenu)
		{
			mShowLoading(arg1: true, arg2: "NetworkError");
			mViewModel.Reset(nameof(MultiplayerLobbyPanelController) + "NetworkError").Then(delegate
			{
				mShowLoading(arg1: false, arg2: "NetworkError");
				mPlatform.ShowNotification(error, delegate
				{
					mBackToMainMenu?.Invoke();
				});
			});
		}
		else
		{
			mPlatform.ShowNotification(error);
		}
	}

	private void UpdateLayout()
	{
		UpdateSelectedButton();
		// Each pass rebuilds every child of the player management group, then the group, then the
		// panel root, so inner sizes are computed before the containers that hold them. The pass
		// runs ten times in a row.
		for (int i = 0; i < 10; i++)
		{
			RectTransform playerManagementGroup = mView.PlayerManagementPanel.PlayerManagementGroup;
			for (int j = 0; j < playerManagementGroup.childCount; j++)
			{
				LayoutRebuilder.ForceRebuildLayoutImmediate(playerManagementGroup.GetChild(j).GetComponent<RectTransform>());
			}
			LayoutRebuilder.ForceRebuildLayoutImmediate(playerManagementGroup);
			LayoutRebuilder.ForceRebuildLayoutImmediate(mView.gameObject.GetComponent<RectTransform>());
		}
	}

	private void OnStartGame()
	{
		// Reached from the gamepad start action, which does not go through the button's
		// interactable state, so CanStart is checked here.
		if (mViewModel.CanStart.Value)
		{
			mShowLoading(arg1: true, arg2: "StartGameButton");
			mViewModel.StartGame(delegate
			{
				mShowLoading(arg1: false, arg2: "StartGame");
			});
		}
	}

	public override void Show(bool active)
	{
		base.Show(active);
		if (active)
		{
			// The title is refreshed on each show because it also depends on IsHost, whose binding
			// does not update it.
			UpdateSavegameBrief(mViewModel.SavegameBrief.Value);
			mInputActionDelegates = mInputManager.Register(new InputActionDelegate[2]
			{
				new InputActionDelegate(RewiredConsts.Action.OptionsMenu_StartGame, delegate
				{
					OnStartGame();
				}),
				new InputActionDelegate(RewiredConsts.Action.OptionsMenu_OptionsMenuClose, delegate
				{
					mBackToMainMenu?.Invoke();
				})
			});
			OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());
			mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
			// With force set, the selection moves to the local player's toggle even if another
			// active element is selected.
			UpdateSelectedButton(force: true);
			UpdateLayout();
		}
		else
		{
			mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
			mInputActionDelegates?.Dispose();
			mInputActionDelegates = null;
		}
	}

	private void UpdateSavegameBrief(SavegameBrief brief)
	{
		if (brief != null)
		{
			// For example, a translation of "Continue <location>" with CurrentProgress translating
			// to "Harbour" gives the title "Continue Harbour". A translation without the
			// placeholder is used as is.
			string text = LocalizationManager.Translate("MainMenu.MultiplayerCoopPanel.ContinueCampaign");
			if (text.Contains("<location>"))
			{
				text = text.Replace("<location>", LocalizationManager.Translate(brief.CurrentProgress));
			}
			mView.Title.Text = text;
		}
		else
		{
			// Without a save, the host sees the new campaign title and a guest sees the join
			// title.
			mView.Title.Text = (mViewModel.IsHost.Value ? LocalizationManager.Translate("MainMenu.MultiplayerCoopPanel.NewCampaign") : LocalizationManager.Translate("MainMenu.MultiplayerCoopPanel.JoinNewCampaign"));
		}
	}

	private void UpdateMatchmaking(bool value)
	{
		mShowMatchmaking(value);
		UpdateSelectedButton();
	}

	private void UpdateHost(bool host)
	{
		mView.StartGameButton.gameObject.SetActive(host);
	}

	private PlayerGroupController OnPlayerAdded(IPlayerGroupViewModel viewModel, BindingRepository binding)
	{
		// Each row is a clone of the hidden template. The controller gets UpdateLayout so that
		// changes to the row can trigger a rebuild.
		MultiplayerLobbyPanelView.PlayerManagementPanelView.PlayerGroupView playerGroupView = new MultiplayerLobbyPanelView.PlayerManagementPanelView.PlayerGroupView(CodifiedGameObjectExtensions.CloneAndActivate(mView.PlayerManagementPanel.PlayerGroup));
		if (viewModel.IsLocalUser)
		{
			mDefaultButton = playerGroupView.ToggleText.gameObject;
		}
		return new PlayerGroupController(playerGroupView, viewModel, mViewModel, mPlatform)
		{
			UpdateLayout = UpdateLayout
		};
	}

	private void OnPlayerRemoved(IPlayerGroupViewModel viewModel, PlayerGroupController controller)
	{
		controller.Dispose();
	}

	private MercAssignmentGroupController OnMercAdded(IMercAssignmentGroupViewModel viewModel, BindingRepository binding)
	{
		return new MercAssignmentGroupController(new MultiplayerLobbyPanelView.PlayerManagementPanelView.MercAssignmentGroupEntryView(CodifiedGameObjectExtensions.CloneAndActivate(mView.PlayerManagementPanel.MercAssignmentGroupEntry)), viewModel, mViewModel);
	}

	private void OnMercRemoved(IMercAssignmentGroupViewModel viewModel, MercAssignmentGroupController controller)
	{
		controller.Dispose();
	}

	private void UpdateSelectedButton(bool force = false)
	{
		if (!base.IsShown)
		{
			return;
		}
		UnityEventSystem instance = UnityEventSystem.Instance;
		GameObject currentSelectedUIElement = instance.CurrentSelectedUIElement;
		// Without force, an existing active selection is kept. While mDefaultButton is null, this
		// call clears the selection.
		if (force || currentSelectedUIElement == null || !currentSelectedUIElement.activeInHierarchy)
		{
			instance.SetSelectedUIElement(mDefaultButton);
		}
	}
}
