/*
 * Groups UI controllers into one named user interface state that a state machine switches as a
 * unit. Enabling or disabling the state shows or hides every controller it holds and sets them
 * interactable to match. Init runs any pending setup, and Dispose tears the controllers down once
 * each. The mIsEnabled flag keeps the state's current visibility, so controllers added later
 * through Add start out matching it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENSAREN.Client.UIController.StateMachine
{
    public abstract class AUserInterfaceState : IUserInterfaceState, IDisposable, IEnumerable<IUIController>
    {
        private readonly string mName;
        private bool mIsEnabled;

        private readonly List<IUIController> mUIControllers = new List<IUIController>();

        protected AUserInterfaceState(string name)
        {
            mName = name;
            mIsEnabled = false;
            Show(false);
        }


        /// <summary>
        /// The chained constructor's Show(false) runs while the list is still empty, so Show is
        /// repeated here to hide the supplied controllers. Null entries are dropped.
        /// </summary>
        protected AUserInterfaceState(IEnumerable<IUIController> controller, string name) : this(name)
        {
            mUIControllers.AddRange(controller.Where(p=>p != null));
            Show(false);
        }


        public override string ToString()
        {
            return mName;
        }

        public IEnumerator<IUIController> GetEnumerator()
        {
            return mUIControllers.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerable<IUIController> UIControllers => mUIControllers;

        public virtual void OnPushedOnStack()
        {
        }

        /// <summary>
        /// Setup is called only for controllers whose IsSetupDone is false, so calling Init again
        /// does not set a controller up twice.
        /// </summary>
        public virtual void Init()
        {
            foreach (var controller in UIControllers)
            {
                if (!controller.IsSetupDone)
                {
                    controller.Setup();
                }
            }
        }

        public virtual void OnEnable()
        {
            mIsEnabled = true;
            Show(true);
        }

        public virtual void OnDisable()
        {
            mIsEnabled = false;
            Show(false);
        }

        /// <summary>
        /// IsDisposed is set after disposing, so a controller already flagged is skipped on any
        /// later pass.
        /// </summary>
        public virtual void Dispose()
        {
            foreach (IUIController controller in UIControllers)
            {
                if (!controller.IsDisposed)
                {
                    controller.Dispose();
                    controller.IsDisposed = true;
                }
            }
        }

        public void Show(bool show)
        {
            foreach (var controller in UIControllers)
            {
                controller.Show(show);
                controller.SetInteractable(show);
            }
        }

        public void SetInteractable(bool interactable)
        {
            foreach (var controller in UIControllers)
            {
                controller.SetInteractable(interactable);
            }
        }

        /// <summary>
        /// A null controller is ignored. A new one is shown or hidden to match the state's current
        /// enabled flag, and its interactable flag is left as it is.
        /// </summary>
        public void Add(IUIController controller)
        {
            if(controller != null)
            {
                mUIControllers.Add(controller);
                controller.Show(mIsEnabled);
            }
        }
    }
}
