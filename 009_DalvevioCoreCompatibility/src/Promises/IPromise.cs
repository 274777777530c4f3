/*
 * Minimal promise: a value, a finished flag and an error, with Then to chain a continuation that
 * returns a promise and OnError to register a failure callback.
 */
namespace Dalvevio.Core.Compatibility.Promises {
    using System;

    public interface IPromise<TValue> {
        TValue Value { get; }
        bool HasFinished { get; }
        Exception Error { get; }

        IPromise<TValue> Then(Action<IPromise<TValue>> action);
        void OnError(Action<IPromise<TValue>> action);
    }
}
