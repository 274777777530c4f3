/*
 * Hands work to SynchronizationContextUpdater.RunInBackground and returns a promise at once. The
 * promise is set from the success callback with the result, or from the failure callback with the
 * exception. Actions without a result are wrapped so they yield the shared Void value.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Core.Compability.Interfaces.Multithreading;
using Dalvevio.Core.Unity;

namespace Dalvevio.Unity.Multithreading
{
    public class SynchronisationContextExecutor : IAsyncExecutor
    {
        public IPromise<T> Execute<T>(Func<T> action) where T : class
        {
            Promise<T> promise = new Promise<T>();
            SynchronizationContextUpdater.RunInBackground(action, v => promise.Set(v), e => promise.Set(e));

            return promise;
        }

        public IPromise<global::RENSAREN.Core.Compability.Interfaces.Utilities.Void> Execute(Action action)
        {
            Promise<global::RENSAREN.Core.Compability.Interfaces.Utilities.Void> promise = new Promise<global::RENSAREN.Core.Compability.Interfaces.Utilities.Void>();
            // Wrapping through ExecuteAction lets an Action reuse the result-returning path, and
            // any exception it throws still reaches the failure callback.
            SynchronizationContextUpdater.RunInBackground(() => ExecuteAction(action), v => promise.Set(v), e => promise.Set(e));

            return promise;
        }

        private global::RENSAREN.Core.Compability.Interfaces.Utilities.Void ExecuteAction(Action action)
        {
            action.Invoke();

            return global::RENSAREN.Core.Compability.Interfaces.Utilities.Void.Instance;
        }
    }
}
