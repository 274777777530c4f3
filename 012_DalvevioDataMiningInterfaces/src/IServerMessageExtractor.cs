/*
 * Turns a promised web response into a promised result by applying a transform to its payload,
 * whose type must be a class implementing IServerResult.
 */
namespace Dalvevio.DataMining.Interfaces
{
    using System;

    using Dalvevio.Core.Compatibility.Interfaces;
    using Dalvevio.Core.Compatibility.Networking;
    using Dalvevio.Core.Compatibility.Promises;

    internal interface IServerMessageExtractor
    {
        IPromise<TResult> PeelWebResponseWithMessage<TWebResult, TResult>
            (IPromise<WebResponse<TWebResult>> webResponse, Func<TWebResult, TResult> transform)
            where TWebResult : class, IServerResult;
    }
}
