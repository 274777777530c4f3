/*
 * A splash screen that clears its continue prompt, its continue callback and its message each time
 * it is shown. A caller enables continuing by handing over a callback. Continue runs that
 * callback, then hides the screen.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.UserInterface.ViewModels.SystemUI
{
    public class SplashScreenViewModel : AVisibilityControllableViewModel, ISplashScreenViewModel
    {
        private readonly IObservableVariable<bool> mShowContinueText = new ObservableBool();
        private readonly IObservableVariable<string> mMessageTextId = new ObservableString("");// empty default. If empty no string will be shown
        private Action mContinueAction;

        public IObservableValue<bool> ShowContinueText => mShowContinueText;
        
        public IObservableValue<string> MessageTextId => mMessageTextId;

        public override void Show()
        {
            base.Show();
            
            // reset for reuse
            mShowContinueText.Value = false;
            mContinueAction = null;
            mMessageTextId.Value = "";// empty default. If empty no string will be shown
        }
        /// <summary>
        /// Turns on the continue text and stores the action that Continue will run; a second call
        /// replaces the earlier action.
        /// </summary>
        public void CanContinue(Action continueAction)
        {
            mShowContinueText.Value = true;
            mContinueAction = continueAction;
        }
        
        public void ShowMessage(string locaId)
        {
            mMessageTextId.Value = locaId;
        }

        /// <summary>
        /// The stored action runs before Hide, so it executes while the splash screen is still
        /// visible.
        /// </summary>
        public void Continue()
        {
            mContinueAction();
            Hide();
        }
    }
}
