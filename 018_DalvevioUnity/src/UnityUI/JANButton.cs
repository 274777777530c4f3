/*
 * Button that runs the normal transition and then tints its graphics with the matching color from
 * its color block, unless IgnoreChildren is set. Graphics carrying IgnoreJANButtonColorBehaviour
 * keep their own color.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Dalvevio.Unity.UnityUI
{
    public class JANButton: Button
    {
        public bool IgnoreChildren;
        
        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);

            if (IgnoreChildren)
            {
                return;
            }
            
            // GetComponentsInChildren also returns this object's own graphics and only active
            // ones, so the target graphic is tinted as well.
            var types = GetComponentsInChildren<Graphic>()
                .Where(o => o.GetComponent<IgnoreJANButtonColorBehaviour>() == null);
            
            foreach (var caption in types)
            {
                // States without a case, such as Selected, leave colors as they were.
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
