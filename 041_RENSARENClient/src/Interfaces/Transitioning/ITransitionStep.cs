/*
 * A disposable transition step that preloads for a context through a promise and executes with a
 * finished callback.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.Transitioning
{
    public interface ITransitionStep<TContext> : IDisposable where TContext : class
    {
        IPromise<Nothing> Preload(TContext context);
        void Execute(TContext context, Action finished);
    }
}
