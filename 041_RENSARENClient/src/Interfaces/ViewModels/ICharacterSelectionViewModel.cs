/*
 * Disposable character selection with an observable ShownCharacter, an observable-variable
 * ActiveCharacter, and paired add and remove calls for shown-character overrides.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface ICharacterSelectionViewModel : IDisposable
	{
		IObservableValue<ICharacterViewModel> ShownCharacter { get; }
        IObservableVariable<ICharacterViewModel> ActiveCharacter { get; }

		void AddShownCharacterOverride(ICharacterViewModel character);
		void RemoveShownCharacterOverride(ICharacterViewModel character);
	}
}
