/*
 * Receives show and hide notifications and publishes whether the view is currently open.
 */
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IShowHideManager
	{
        void OnShow();
        void OnHide();

        IObservableValue<bool> IsCurrentlyOpen { get; }
    }
}
