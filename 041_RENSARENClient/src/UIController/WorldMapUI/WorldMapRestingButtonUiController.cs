/*
 * Drives the world-map rest button and its glyph, both of which are available only to a player
 * holding multiplayer authority. The constructor builds the button and registers an authority
 * check as the glyph's visibility predicate. Setup wires the click to entering resting mode, hover
 * to the tooltip, and device changes to refreshing glyph and button visibility. Entering resting
 * mode activates a fixed skill through the selection's mission commands, and it checks authority
 * again because the method is public. Dispose removes the device handler and disposes the button.
 */
using System;
using RENSAREN.Client.UIController.BattleUI.Glyphs;
using RENSAREN.Client.UIController.Controls;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.UnityCommons.Input;
using Dalvevio.Multiplayer;
using LocalizationManager = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using UnityEngine;

namespace RENSAREN.Client.UIController.WorldMapUI
{
    public class WorldMapRestingButtonUiController : AnUIController
    {
        private readonly ISelection mSelection;
        private readonly IInputManager mInputManager;
        private readonly IGlyphBarUiController mGlyphBarUiController;
        private readonly IMultiplayerManager mMultiplayerManager;
        private readonly UIElementViewModel mViewModel;
        private readonly ButtonControl mButton;
        /// <summary>
        /// The skill id that EnterRestingMode activates.
        /// </summary>
        private int mSkillId = 64;

        public WorldMapRestingButtonUiController(ISelection selection, RectTransform parent, IInputManager inputManager, 
                                                 IGlyphBarUiController glyphBarUiController, IMultiplayerManager multiplayerManager) : base(null)
        {
            mViewModel = new UIElementViewModel("Meta.Rest.Name", "Meta.Rest.Description",
                "UI/Textures/Menu/Menu_Rest_01");
            mSelection = selection;
            mInputManager = inputManager;
            mGlyphBarUiController = glyphBarUiController;
            mMultiplayerManager = multiplayerManager;
            mButton = new ButtonControl(mViewModel, parent);
            // The predicate is a method, not a stored value, so each visibility update reads the
            // current authority.
            mGlyphBarUiController.SetVisibilityPredicate(RewiredConsts.Action.WorldMap_SwitchToResting, HasAuthority);
        }

        private bool HasAuthority() => mMultiplayerManager.HasAuthority;

        /// <summary>
        /// Does nothing while the controller is inactive. Otherwise the glyph is re-evaluated
        /// through the registered predicate, and the button follows the same authority flag.
        /// </summary>
        private void OnActiveControllerChanged(InputType type)
        {
            if (!IsControllerActive)
            {
                return;
            }
            
            mGlyphBarUiController.UpdateGlyphVisibility(RewiredConsts.Action.WorldMap_SwitchToResting);
            // Hidden for players without authority.
            mButton.SetVisible(mMultiplayerManager.HasAuthority);
        }

        public override void Setup()
        {
            base.Setup();
            mButton.OnClick += EnterRestingMode;
            mButton.OnMouseEnter += () => { DisplayToolTip(true); };
            mButton.OnMouseExit += () => { DisplayToolTip(false); };
            mInputManager.ActiveControllerChanged += OnActiveControllerChanged;
        }

        public void DisplayToolTip(Boolean show)
        {
            if (show)
            {
                // This is the same key as the view model's name, translated only when the tooltip
                // opens.
                mButton.View.Text.Text = LocalizationManager.Translate("Meta.Rest.Name");
            }

            mButton.View.ToolTip.gameObject.SetActive(show);
        }

        /// <inheritdoc />
        public override void Show(Boolean active)
        {
            base.Show(active);
            if (active)
            {
                // Setting visibility here duplicates the refresh below, which also updates the
                // glyph for the last device.
                mButton.SetVisible(mMultiplayerManager.HasAuthority);
                OnActiveControllerChanged(mInputManager.GetLastActiveControllerType());
            }
            else
            {
                mButton.SetVisible(false);
            }
        }

        public void EnterRestingMode()
        {
            // Callers can reach this method without the button, so authority is checked here too;
            // without it the attempt is only logged.
            if (!mMultiplayerManager.HasAuthority)
            {
                Logger.Debug.Info("Resting attempt as a client in a multiplayer game!");
                return;
            }
            // No trigger context is passed along, so the null context instance is given.
            mSelection.MissionCommands.ActivateSkill(mSkillId, NullTriggerActivityContext.Instance);
        }

        public override void Dispose()
        {
            base.Dispose();
            mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
            mButton.Dispose();
        }
    }
}
