/*
 * Holds the texts of a two-button confirmation dialog as observable strings for binding, and
 * forwards each button click to the matching callback given at construction.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
    public class OkCancelDialogViewModel : IOkCancelDialogViewModel
    {

        private readonly ObservableString mTitle;
        private readonly ObservableString mMessage;
        private readonly ObservableString mOkButtonTitle;
        private readonly ObservableString mCancelButtonTitle;
        /// <summary>
        /// Neither callback is null-checked, so both must be non-null or the matching click throws
        /// NullReferenceException.
        /// </summary>
        private readonly Action mOkCallback;
        private readonly Action mCancelCallback;

        #region IOkCancelDialogViewModel implementation

        public IObservableValue<string> Title { get { return mTitle; } }
        public IObservableValue<string> Message { get { return mMessage; } }
        public IObservableValue<string> OkButtonTitle { get { return mOkButtonTitle; } }
        public IObservableValue<string> CancelButtonTitle { get { return mCancelButtonTitle; } }

        #endregion

        /// <summary>
        /// Argument order is title, message, OK label, cancel label, OK callback, cancel callback;
        /// the four texts are all strings, so swapped arguments compile without error.
        /// </summary>
        public OkCancelDialogViewModel(string title, string message, string okButton, string cancelButtonTitle, Action okCallback, Action cancelCallback)
        {
            mOkCallback = okCallback;
            mCancelCallback = cancelCallback;
            mTitle = new ObservableString(title);
            mMessage = new ObservableString(message);
            mOkButtonTitle = new ObservableString(okButton);
            mCancelButtonTitle = new ObservableString(cancelButtonTitle);
        }

        public void OnOkClicked()
        {
            mOkCallback();
        }

        public void OnCancelClicked()
        {
            mCancelCallback();
        }
    }
}
