/*
 * Single-button variant of the dialog view model: three observable texts for binding and one
 * callback that runs when the button is clicked.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
	public class OkDialogViewModel : IOkDialogViewModel
    {

        /// <summary>
        /// Not null-checked: OnOkClicked throws NullReferenceException if this is null, unlike the
        /// tutorial dialog's close callback.
        /// </summary>
        private readonly Action mCallback;

        private readonly ObservableString mTitle;
        private readonly ObservableString mMessage;
        private readonly ObservableString mButtonTitle;

        #region IOkDialogViewModel implementation

        public IObservableValue<string> Title { get { return mTitle; } }
        public IObservableValue<string> Message { get { return mMessage; } }
        public IObservableValue<string> ButtonTitle { get { return mButtonTitle; } }

        #endregion

        public OkDialogViewModel(string title, string message, string button, Action callback)
        {
            mCallback = callback;
            mTitle = new ObservableString(title);
            mMessage = new ObservableString(message);
            mButtonTitle = new ObservableString (button);
        }

        public void OnOkClicked()
        {
            mCallback();
        }
    }
}
