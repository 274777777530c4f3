/*
 * Disposable turn timer: relative and absolute time left, a fixed turn length, and an EndTurn
 * action.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using System;

namespace RENSAREN.Client.Interfaces.ViewModels
{
	public interface ITimerViewModel : IDisposable {
		IObservableValue<float> RelativeTimeLeft { get; }//1..0
	    float TurnTimeInSeconds { get; }
        IObservableValue<float> AbsoluteTimeLeft { get; }//in seconds

		void EndTurn ();

	}
}
