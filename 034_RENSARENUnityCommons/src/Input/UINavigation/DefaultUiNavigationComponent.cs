/*
 * Moves the event system's selection from the current element in the direction of the navigation
 * vector. Input is consumed only when a target is found, and a zero vector resets the base class's
 * input timer.
 */
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.UINavigation
{
    public class DefaultUiNavigationComponent : AUINavigation
    {
        protected override void UpdateUiNavigation()
        {
            if (NavigationVector != Vector2.zero && InputAllowed)
            {
                GameObject next = Navigate(UnityEventSystem.Instance.CurrentSelectedUIElement, NavigationVector, MaxNavigationDistance,
                    NavigationSegmentationType, true);
                if (next != null)
                {
                    InputAllowed = false;
                    UnityEventSystem.Instance.SetSelectedUIElement(next);
                }
            }

            if (NavigationVector == Vector2.zero)
            {
                ResetInputTimer();
            }
        }
    }
}
