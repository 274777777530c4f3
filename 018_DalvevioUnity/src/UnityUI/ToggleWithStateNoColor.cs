/*
 * Toggle that keeps the standard transition and lets callers set colors directly.
 * SetColorRecursive paints every active graphic on it and below it. SetColor paints the graphic on
 * this object and the toggle's graphic. The state queries work as in ToggleWithState.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalvevio.Unity.UnityUI
{
    public class ToggleWithStateNoColor : Toggle
    {
        public int GetState()
        {
            return (int)currentSelectionState;
        }
        
        public void SetColorRecursive(Color color)
        {
            // Includes this object's own graphics and skips inactive ones; a later state
            // transition can override these colors.
            var children = GetComponentsInChildren<Graphic>();
            foreach (var caption in children)
            {
                    caption.color = color;
            }
        }

        public void SetColor(Color color)
        {
            var myGraphic = GetComponent<Graphic>();
            if (myGraphic != null)
            {
                myGraphic.color = color;
            }
            
            // The toggle's graphic field must be assigned, since it is written without a check.
            graphic.color = color;
        }
        
        /// <summary>
        /// Checks disabled, pressed, then highlighted against the image's sprite; when none
        /// matches, the result is Normal.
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
        /// Values other than 0 to 2 and Disabled, such as Selected, map to Unknown.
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
