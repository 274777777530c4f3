/*
 * Single-button dialog model: an observable title, message and button label with one OK click
 * callback.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels
{
    public interface IOkDialogViewModel
    {
        IObservableValue<string> Title { get; }

        IObservableValue<string> Message { get; }

        IObservableValue<string> ButtonTitle { get; }

        void OnOkClicked();
    }
}
