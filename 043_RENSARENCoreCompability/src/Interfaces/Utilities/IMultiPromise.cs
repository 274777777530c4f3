/*
 * Two-value promise: Then registers a two-argument continuation and returns a promise for
 * chaining, and OnError takes an exception handler.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace RENSAREN.Core.Compability.Interfaces.Utilities
{
	public interface IMultiPromise<TFirst, TSecond>
	{
        IMultiPromise<TFirst, TSecond> Then(Action<TFirst, TSecond> onDone);

        void OnError(Action<Exception> onError);
	}
}
