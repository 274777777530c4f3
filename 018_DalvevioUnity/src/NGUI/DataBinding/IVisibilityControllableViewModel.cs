/*
 * A contract for a view model that has an observable visibility flag and Show and Hide operations.
 */
namespace Dalvevio.Unity.NGUI.DataBinding
{
    public interface IVisibilityControllableViewModel
    {
        IObservableValue<bool> Visibility { get; }

        void Show();
        void Hide();
    }
}
