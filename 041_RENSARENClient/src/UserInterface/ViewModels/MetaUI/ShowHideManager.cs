/*
 * Tracks whether something is open by counting hide requests that have not yet been matched by a
 * show. IsCurrentlyOpen becomes true only when the count is zero, and it is recomputed after every
 * OnShow or OnHide call.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class ShowHideManager : IShowHideManager
    {
        private readonly IObservableVariable<bool> mIsCurrentlyOpen;

        /// <summary>
        /// For example, Hide, Hide, Show leaves 1 and the view closed, and one more Show brings it
        /// to 0 and opens it.
        /// </summary>
        private int mCurrentHideCount;

        public ShowHideManager(bool initialyShown)
        {
            // The initial value comes only from the argument. With false and a count of 0, the
            // view stays closed until the first call recomputes it.
            mIsCurrentlyOpen = new ObservableBool(initialyShown);
        }

        public void OnShow()
        {
            // Floors at zero, so extra shows cannot build up credit against later hides.
            mCurrentHideCount = Math.Max(mCurrentHideCount - 1, 0);
            this.UpdateIsOpen();
        }

        public void OnHide()
        {
            mCurrentHideCount++; 
            this.UpdateIsOpen();
        }

        public IObservableValue<bool> IsCurrentlyOpen
        {
            get
            {
                return mIsCurrentlyOpen;
            }
        }

        private void UpdateIsOpen()
        {
            mIsCurrentlyOpen.Value = mCurrentHideCount == 0;
        }
    }
}
