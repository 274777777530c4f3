/*
 * Pages through profile content held in an observable collection of untyped items, with flags for
 * a next and a previous page.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IPlayerProfileViewModel : IDisposable {
		IObservableCollection<object> Content { get; }

		IObservableValue<bool> HasNextPage { get; }

		IObservableValue<bool> HasPreviousPage { get; }

		void NextPage();

		void PreviousPage();
	}
}
