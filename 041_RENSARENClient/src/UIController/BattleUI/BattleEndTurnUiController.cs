/*
 * Specialises the end-turn button for battle. It binds a button glyph for the end-turn action to
 * the button's right anchor and shows the button only when the base controller asks for it and the
 * last input came from mouse or keyboard. A change of active controller re-runs Show with
 * IsControllerActive. Dispose unsubscribes and releases the glyph binding before the base cleanup.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.ViewModels;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;
using UnityEngine;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class BattleEndTurnUiController : EndTurnUIController
    {
        private readonly IDisposable mGlyphBinding;

        public BattleEndTurnUiController(RectTransform parent, ISelection selection, IInputManager inputManager,
            IUIElementViewModel viewModel, int skillId, ISkillSystem skillSystem) : base(parent, selection, inputManager, viewModel, skillId, skillSystem, null, null)
        {
            mInputManager.ActiveControllerChanged += OnActiveControllerChanged;

            mGlyphBinding = inputManager.Glyphs.Bind(
                UIExtensions.CreateDefaultButtonGlyph(RewiredConsts.Action.BattleModeInteraction_EndTurn, mButton.View.Anchor_Right));
        }

        private void OnActiveControllerChanged(InputType inputType)
        {
            UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            Show(IsControllerActive);
        }

        private bool ShouldShow()
        {
            return mInputManager.LastControllerWasMouseOrKeyboard();
        }

        public override void Show(bool active)
        {
            base.Show(active);

            // Showing needs both the requested state and mouse-or-keyboard input. For example, a
            // request to show after input from any other controller leaves the object and the
            // button hidden.
            ShowInternal(active && ShouldShow());
        }

        private void ShowInternal(bool show)
        {
            SetGameObjectActive(show);
            mButton.SetVisible(show);
        }

        public override void Dispose()
        {
            mInputManager.ActiveControllerChanged -= OnActiveControllerChanged;
            mGlyphBinding.Dispose();

            base.Dispose();
        }

        public void Blink(bool b)
        {
            mButton.Blink(b);
        }
    }
}
