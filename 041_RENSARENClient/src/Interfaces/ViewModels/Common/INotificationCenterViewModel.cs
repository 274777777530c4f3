/*
 * Disposable notification center exposing an observable current notification and a parameterless
 * Next call.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.Common
{
	public interface INotificationCenterViewModel : IDisposable
	{
		void Next();

		IObservableValue<INotificationViewModel> CurrentNotification { get; }
	}
}
