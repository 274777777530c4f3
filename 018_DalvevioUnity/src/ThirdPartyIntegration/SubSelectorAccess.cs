using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Dalvevio.Unity.ThirdPartyIntegration
{
    /// <summary>
    /// A group of selectables below this object that the selection enters and leaves as one:
    /// entering selects the group's first interactable selectable, leaving hands the selection on.
    /// </summary>
    public class SubSelectorAccess : MonoBehaviour, ISubSelectorAccess
    {
        public void Init()
        {
            foreach (var selectable in GetComponentsInChildren<Selectable>())
            {
                if (selectable.IsInteractable())
                {
                    Select(selectable);
                    return;
                }
            }
        }

        /// <summary>
        /// With no selectable given, nothing stays selected.
        /// </summary>
        public void Exit(Selectable selection)
        {
            Select(selection);
        }

        private static void Select(Selectable selectable)
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(selectable != null ? selectable.gameObject : null);
            }
        }
    }
}
