/*
 * Disposable friends-list model exposing only an observable count of challengable friends for UI
 * binding.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.ViewModels.Common
{
	public interface IFriendsListViewModel : IDisposable
	{
		IObservableValue<int> ChallengableFriendCount { get; }
	}
}
