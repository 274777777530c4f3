/*
 * Shows an end-turn button and ends the active team's turn by passing a skill id to the selection.
 * Both a button click and a call to EndTurn() go through RunEndTurnActivity, which uses
 * mWasExecuted as a once-per-turn latch; the latch is cleared when a player-controlled team
 * becomes active. The button's visibility depends on the selection's busy flag and on
 * IsControllerActive. On the world map it also depends on the last input device type and on
 * multiplayer authority. The constructor subscribes to selection and input events, and Dispose
 * releases them.
 */
using System;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.UIController.Controls;
using RENSAREN.Client.UIController.Skillbar;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UIController.Tooltip;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.UnityCommons.Input;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.Multiplayer;
namespace RENSAREN.Client.UIController
{
	public class EndTurnUIController : AnUIController
	{
		protected readonly ISelection mSelection;
		protected readonly IInputManager mInputManager;
		private readonly IUIElementViewModel mViewModel;
		private readonly IDisposable mInputActions;
		private readonly bool mIsWorldMapScene;
		protected readonly int mSkillId;
		private readonly ISkillSystem mSkillSystem;
		protected readonly ButtonControl mButton;
		/// <summary>
		/// Latch that lets the turn end at most once: it is set on execution and when a team the
		/// player does not control becomes active, and cleared when a player-controlled team
		/// becomes active.
		/// </summary>
		private bool mWasExecuted = false;

		private readonly IMultiplayerManager mMultiplayerManager;
		private IGlyphBarUiController mGlyphBarUiController;


		public EndTurnUIController(RectTransform parent,
			ISelection selection,
			IInputManager inputManager,
			IUIElementViewModel viewModel,
			int skillId,
			ISkillSystem skillSystem,
			IMultiplayerManager multiplayerManager,
			IGlyphBarUiController glyphBarUiController)
			: base(null)
		{
			mSkillSystem = skillSystem;
			mMultiplayerManager = multiplayerManager;
			mGlyphBarUiController = glyphBarUiController;

			mButton = new ButtonControl(viewModel, parent);
			mButton.OnClick += ExecuteEndTurnSkill;

			// The resting glyph is shown only while HasAuthority returns true; the
			// null-conditional call skips this when no glyph bar controller is supplied.
			mGlyphBarUiController?.SetVisibilityPredicate(RewiredConsts.Action.WorldMap_SwitchToResting, HasAuthority);

			mSkillId = skillId;
			mViewModel = viewModel;
			mSelection = selection;
			mInputManager = inputManager;
			mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
			mSelection.ActiveTeam.OnActiveTeamChanged += OnActiveTeamChanged;

			// The scene type is detected from the concrete selection class; only in the world map
			// does the input device type affect button visibility.
			mIsWorldMapScene = selection is WorldMapSelectionManager;
			if (mIsWorldMapScene)
			{
				mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
			}	
			
			// While the selection is busy the button is hidden, and once it is no longer busy the
			// full visibility rules are applied again.
			BindingRepository.Bind(mSelection.IsBusy, ShowEndTurnButton);

			// Register for "global" input actions
			mInputActions = inputManager.Register();

			BindingRepository.Initialize();
		}

		private bool HasAuthority()
		{
			// A missing multiplayer manager counts as having authority, so without one nothing is
			// hidden for lack of authority.
			return mMultiplayerManager == null || mMultiplayerManager.HasAuthority;
		}

		private void OnActiveTeamChanged(object sender, EventArgs e)
		{
			// Example: during an AI team's turn the latch is true, so clicks do nothing; when the
			// player's team becomes active again, ending the turn works once more.
			if (mSelection.ActiveTeam.IsControlledByPlayer)
			{
				mWasExecuted = false;
			}
			else
			{
				mWasExecuted = true;
			}
		}

		private void ShowEndTurnButton(bool isBusy)
		{
			if (isBusy)
			{
				mButton.SetVisible(false);
			}
			else
			{
				ShowEndTurnButton();
			}			
		}

		/// <summary>
		/// Both Init overloads only connect hover events to ShowToolTip; the argument passed in is
		/// not read.
		/// </summary>
		public void Init(SkillbarUIController skillbar)
		{
			mButton.OnMouseEnter += () => ShowToolTip(true);
			mButton.OnMouseExit += () => ShowToolTip(false);
		}

		public void Init(TooltipUiController controller)
		{
			mButton.OnMouseEnter += () => ShowToolTip(true);
			mButton.OnMouseExit += () => ShowToolTip(false);
		}
		
		private void ShowToolTip(bool show)
		{
			if (show)
			{
				// The text is translated again on every show, so it follows the current language.
				mButton.View.Text.Text = LocalizationManager.Translate(mViewModel.ItemName);
			}

			mButton.View.ToolTip.gameObject.SetActive(show);
		}

		private void OnActiveControllerChanged(InputType type)
		{
			// While this controller is inactive, switching input devices must not reveal the
			// button.
			if (!IsControllerActive)
			{
				return;
			}
			
			// Example: switching to a joystick hides the button; switching to mouse or keyboard
			// shows it only if HasAuthority is true.
			mButton.SetVisible(
				type != InputType.Joystick &&
				HasAuthority());
		}

		public override void Show(bool active)
		{
			base.Show(active);
			ShowEndTurnButton();
		}

		private void ShowEndTurnButton()
		{
			if (!mIsWorldMapScene)
			{
				mButton.SetVisible(IsControllerActive);
			}
			else
			{
				if (IsControllerActive)
				{
					OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());
				}
				else
				{
					mButton.SetVisible(false);
				}
			}
		}

		/// <summary>
		/// Unlike a button click, this path does not require a skill loadout on the active entity.
		/// </summary>
		public void EndTurn()
		{
			if (IsControllerActive)
			{
				RunEndTurnActivity();
			}
		}

		private void OnActiveEntityChanged(object sender, EventArgs e)
		{
			if (mSelection.ActiveEntity.Entity != null)
			{
				Setup();
			}
		}

		public void DisplayToolTip(TooltipUiController controller, IUIElementViewModel viewModel)
		{
			if (controller == null)
			{
				return;
			}

			if (viewModel == null)
			{
				controller.Show(false);
			}
			else
			{
				// The cast throws InvalidCastException unless viewModel also implements
				// INavigableViewModel.
				controller.DisplayItemToolTip((RENSAREN.Client.UserInterface.ViewModels.Common.INavigableViewModel)viewModel);
			}
		}


		protected virtual void RunEndTurnActivity()
		{
			// Example: two clicks in one turn call EndTurn(mSkillId) once; the second click
			// returns here.
			if (mWasExecuted)
			{
				return;
			}
			mWasExecuted = true;

			mSelection.EndTurn(mSkillId);
		}

		private void ExecuteEndTurnSkill()
		{
			// A click ends the turn only if the active entity has a current skill loadout.
			if (IsControllerActive && mSelection.ActiveEntity.GetCurrentSkillLoadout() != null)
			{
				RunEndTurnActivity();
			}
		}

		public override void Dispose()
		{
			mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
			// Removing the handler is harmless outside the world map, where it was never added,
			// because removing a delegate that was never added does nothing.
			mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;

			mInputActions.Dispose();

			mButton.Dispose();

			base.Dispose();
		}
	}
}
