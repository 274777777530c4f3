/*
 * Disposable turn order: an array of slots, an observable ownership flag, an empty-current-slot
 * check, and observable own and total turn counts.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface ITurnOrderViewModel : IDisposable
	{
		ITurnOrderSlotViewModel[] Slots { get; }

		IObservableValue<bool> IsOwn { get; }

		bool IsCurrentSlotEmpty { get; }

	    IObservableVariable<int> OwnTurnCount { get; }

	    IObservableVariable<int> TotalTurnCount { get; }
	}
}
