/*
 * Covariant observable whose Subscribe takes a callback and returns an IDisposable.
 */
using System;

namespace RENSAREN.Client.Visualization.Picker
{
	public interface IObservablePosition<out T>
	{ 
		IDisposable Subscribe(Action<T> subscriber);
	}
}
