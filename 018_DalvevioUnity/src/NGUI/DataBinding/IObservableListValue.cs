/*
 * An observable collection value that also reports a changed key together with its new value.
 */
using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	public interface IObservableListValue<TCollection, TKey, TValue> : IObservableValue<TCollection>
	{
	    event Action<TKey, TValue> IndexValueChanged;
	}
}
