/*
 * Selectable that runs the base transition and then sets every active graphic on itself and its
 * children to the color-block color for the new state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dalvevio.Unity.UnityUI
{
    public class JANSelectable: Selectable
    {
        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);
            // There is no opt-out marker here, unlike JANButton, so every graphic found is
            // recolored.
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
