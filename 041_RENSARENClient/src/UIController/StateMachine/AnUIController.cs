/*
 * Base for a controller that drives one root GameObject. Show records the requested state and
 * activates or deactivates that object. Setup, interactable and disposed state are tracked as
 * flags for the owning user interface state to read. Dispose releases the binding repository and
 * leaves IsDisposed for the caller to set.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;

namespace RENSAREN.Client.UIController.StateMachine
{
    /// <summary>
    /// A user interface controller is responsible for controlling a base/parent widget
    /// and for connecting service systems with the a user interface
    /// </summary>
    public abstract class AnUIController : IUIController
    {
        protected GameObject mGameObject;

        /// <summary>
        /// Reads the object's own active flag, so it can differ from IsControllerActive, which
        /// keeps the last Show request even when the object is null.
        /// </summary>
        public bool IsShown => mGameObject != null && mGameObject.activeSelf;

       
        public bool IsControllerActive { get; private set; }

        protected readonly BindingRepository BindingRepository = new BindingRepository();

        protected AnUIController(GameObject gameObject)
        {
            mGameObject = gameObject;
        }

        public GameObject GameObject => mGameObject;
        public bool IsSetupDone { get; private set; }
        public bool IsInteractable { get; private set; }
        public bool IsDisposed { get; set; }

        /// <summary>
        /// Overrides must call this base, or IsSetupDone stays false and the owning state's Init
        /// calls Setup again.
        /// </summary>
        public virtual void Setup()
        {
            IsSetupDone = true;
        }

        public virtual void Dispose()
        {
            BindingRepository.Dispose();
        }

        public virtual void Show(bool active)
        {
            IsControllerActive = active;
            SetGameObjectActive(active);
        }

        public virtual void SetInteractable(bool interactable)
        {
            IsInteractable = interactable;
        }

        protected void SetGameObjectActive(bool active)
        {
            if (mGameObject != null)
            {
                mGameObject.SetActive(active);
            }
        }
    }
}
