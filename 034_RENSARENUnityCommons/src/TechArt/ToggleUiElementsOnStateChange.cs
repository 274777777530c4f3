/*
 * Calls ToggleUiElements.Execute when this component is enabled and again when it is disabled, so
 * the toggled UI flips once on each change and returns to its earlier state afterwards; nothing
 * happens if none is found.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt
{
    public class ToggleUiElementsOnStateChange : MonoBehaviour
    {
        void OnEnable()
        {
            var toggleUiElements = FindObjectOfType<ToggleUiElements>();
            if (toggleUiElements != null)
            {
                toggleUiElements.Execute();
            }
        }

        void OnDisable()
        {
            var toggleUiElements = FindObjectOfType<ToggleUiElements>();
            if (toggleUiElements != null)
            {
                toggleUiElements.Execute();
            }
        }
    }
}
