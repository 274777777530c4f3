/*
 * Declares wrappers that take a factory for a NewPromises promise and return a Promises interface,
 * either transformed into a result or reduced to Nothing.
 */
using System;
using Dalvevio.Core.Compatibility.Interfaces;
using Dalvevio.Core.Compatibility.NewPromises;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging
{
    internal interface IPromiseErrorWrapper
    {
        IPromise<TResult> WrapSafe<TResponse, TResult>(Func<Dalvevio.Core.Compatibility.NewPromises.Promise<TResponse>> promiseFactory,
            Func<TResponse, TResult> transformer);

        /// <summary>
        /// Has no transformer, so the returned promise yields Nothing instead of the response.
        /// </summary>
        IPromise<Nothing> WrapSafe<TResponse>(Func<Dalvevio.Core.Compatibility.NewPromises.Promise<TResponse>> promiseFactory);
    }
}
