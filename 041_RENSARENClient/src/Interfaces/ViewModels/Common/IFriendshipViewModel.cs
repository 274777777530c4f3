/*
 * Disposable model exposing an observable FriendshipState and a parameterless ChangeState trigger.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels.Common
{
	public interface IFriendshipViewModel : IDisposable
	{
		IObservableValue<FriendshipState> State { get; }

		void ChangeState();
	}
}
