/*
 * A contract for an object that exposes a settable Action<T> as its Value.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public interface IObservableAction<T>
	{
		Action<T> Value { get; set; }
	}
}
