/*
 * Wraps a Func, which must return a class type, or an Action in an IPromise; the Action form
 * resolves with the Void struct.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Void = RENSAREN.Core.Compability.Interfaces.Utilities.Void;

namespace RENSAREN.Core.Compability.Interfaces.Multithreading
{
	public interface IAsyncExecutor
	{
		IPromise<T> Execute<T>(Func<T> action) where T : class;
	    IPromise<Void> Execute(Action action);
	}
}
