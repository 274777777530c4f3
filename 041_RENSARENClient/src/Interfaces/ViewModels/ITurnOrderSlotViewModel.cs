/*
 * Disposable turn-order slot with an observable character and observable ownership and active
 * flags.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface ITurnOrderSlotViewModel : IDisposable
	{
		IObservableValue<ICharacterViewModel> CurrentCharacter { get; }

		IObservableValue<bool> IsOwn { get; }

		IObservableValue<bool> IsActive { get; }
	}
}
