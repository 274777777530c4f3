/*
 * Marks a UI object for directional navigation and tells whether to skip it: when
 * IgnoreInNavigation is set, or when IgnoreIfSelectableIsInactive is set and the Selectable cached
 * at Start is not interactable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.UnityCommons.Input.UINavigation
{
    public class UINavigationComponent : MonoBehaviour
    {
        public bool IgnoreInNavigation;
        public bool IgnoreIfSelectableIsInactive;
        private Selectable mSelectable;

        void Start()
        {
            mSelectable = GetComponent<Selectable>();
        }

        public bool IgnoreForNavigation()
        {
            if (IgnoreIfSelectableIsInactive && mSelectable != null)
            {
                return IgnoreInNavigation || mSelectable.IsInteractable() == false;
            }

            return IgnoreInNavigation;
        }
    }
}
