/*
 * Toggle that tints every active graphic on itself and its children from its color block on each
 * state change. It reports its state from the tracked selection state, or, through
 * GetButtonState2, from the sprite currently shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalvevio.Unity.UnityUI
{
    public class ToggleWithState : Toggle
    {
        public int GetState()
        {
            // Returns the enum's numeric value, which GetButtonState maps.
            return (int)currentSelectionState;
        }

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);
            var children = GetComponentsInChildren<Graphic>();
            foreach (var caption in children)
            {
                // States without a case keep their current colors.
                switch (state)
                {
                    case SelectionState.Disabled:
                        caption.color = colors.disabledColor;
                        break;
                    case SelectionState.Highlighted:
                        caption.color = colors.highlightedColor;
                        break;
                    case SelectionState.Normal:
                        caption.color = colors.normalColor;
                        break;
                    case SelectionState.Pressed:
                        caption.color = colors.pressedColor;
                        break;
                }
            }
        }

        /// <summary>
        /// Compares the image's sprite with the sprite-swap sprites in the order disabled, pressed,
        /// highlighted, so if two states share a sprite the earlier one wins. A null sprite matches
        /// any unset state sprite. If nothing matches, the result is Normal.
        /// </summary>
        public ButtonState GetButtonState2()
        {
            if (image.sprite == spriteState.disabledSprite)
            {
                return ButtonState.Disabled;
            }

            if (image.sprite == spriteState.pressedSprite)
            {
                return ButtonState.Pressed;
            }

            if (image.sprite == spriteState.highlightedSprite)
            {
                return ButtonState.Highlighted;
            }

            return ButtonState.Normal;
        }

        /// <summary>
        /// Maps Normal, Highlighted, Pressed and Disabled of the base SelectionState to ButtonState; any other value, such as
        /// Selected, gives Unknown.
        /// </summary>
        public ButtonState GetButtonState()
        {
            switch (GetState())
            {
                case 0:
                    return ButtonState.Normal;
                case 1:
                    return ButtonState.Highlighted;
                case 2:
                    return ButtonState.Pressed;
                case (int)SelectionState.Disabled:
                    return ButtonState.Disabled;
                default:
                    return ButtonState.Unknown;
            }
        }
    }
}
