/*
 * Declares helpers that turn a promise of a web response into a promise of its payload.
 */
using System;
using Dalvevio.Core.Compatibility.Interfaces;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations
{
    internal interface IServerResultExtractor
    {
        /// <summary>
        /// Applies the selector to the payload, whose type must be a class implementing
        /// IServerResult.
        /// </summary>
        IPromise<TResult> Peel<TResult, TArg>(IPromise<WebResponse<TArg>> webPromise,
            Func<TArg, TResult> selector) where TArg : class, IServerResult;

        IPromise<T> Peel<T>(IPromise<WebResponse<T>> webPromise) where T : class, IServerResult;

        /// <summary>
        /// Drops the IServerResult constraint, so any class payload is accepted.
        /// </summary>
        IPromise<T> PeelWithoutMessage<T>(IPromise<WebResponse<T>> webPromise) where T : class;
    }
}
