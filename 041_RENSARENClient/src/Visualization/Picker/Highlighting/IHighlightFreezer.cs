/*
 * Disposable holder of an observable frozen flag for highlighting, which also has Clear.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
	public interface IHighlightFreezer : IDisposable
	{
		IObservableValue<bool> IsFreezed { get; }
        void Clear();
	}
}
