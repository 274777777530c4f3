/*
 * Disposable disconnect notice: a fixed title and text plus an observable float for the time
 * remaining.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface IPlayerDisconnectViewModel : IDisposable
	{
		string Title { get; }
		string Text { get; }
	    IObservableValue<float> TimeLeft { get; }
	}
}
