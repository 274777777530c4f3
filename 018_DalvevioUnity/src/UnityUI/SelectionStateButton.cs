/*
 * Button that exposes its current selection state as an int. After each transition it sets every
 * active graphic on itself and its children to the matching color from its color block.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalvevio.Unity.UnityUI
{
    public class SelectionStateButton : Button
    {
        public int GetButtonState()
        {
            // The int is the enum value, and SelectionStateListener maps these numbers to colors,
            // so its cases must match.
            return (int)currentSelectionState;
        }

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);
            // Includes this object's own graphics and skips inactive ones.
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
    }
}
