/*
 * Two-button dialog model: an observable title, message and both button labels, with an OK and a
 * Cancel click callback.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels
{
    public interface IOkCancelDialogViewModel
    {
        IObservableValue<string> Title { get; }

        IObservableValue<string> Message { get; }

        IObservableValue<string> OkButtonTitle { get; }

        IObservableValue<string> CancelButtonTitle { get; }

        void OnOkClicked();

        void OnCancelClicked();
    }
}
