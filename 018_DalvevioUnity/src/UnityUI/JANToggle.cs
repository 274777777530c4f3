/*
 * Toggle that runs the base transition and then sets every active graphic on itself and its
 * children to the color-block color for the new state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalvevio.Unity.UnityUI
{
    public class JANToggle : Toggle
    {
        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);
            // Runs on every state change, so any color set on these graphics elsewhere is
            // overwritten at the next transition.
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
