/*
 * Thin singleton over EventSystem.current for UI selection and pointer queries. The UI members
 * need an EventSystem to be current.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RENSAREN.UnityCommons.Visualization.Utilities
{
    [IgnoreForCoverage]
    public class UnityEventSystem : IUnityEventSystem
    {
        private static UnityEventSystem sInstance;

        private UnityEventSystem()
        {
        }

        public static UnityEventSystem Instance
        {
            get
            {
                return sInstance ?? (sInstance = new UnityEventSystem());
            }
        }

        public GameObject CurrentSelectedUIElement
        {
            get
            {
                return EventSystem.current.currentSelectedGameObject;
            }
        }

        public bool IsOverUI()
        {
            return EventSystem.current.IsPointerOverGameObject();
        }

        public BaseInputModule InputModule()
        {
            return EventSystem.current.currentInputModule;
        }

        public void SetSelectedUIElement(GameObject selectedGameObject)
        {
            // Clearing first means that selecting the object already selected sends the deselect
            // and select events again, because EventSystem ignores a request for the current
            // selection.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(selectedGameObject);
        }
    }
}
