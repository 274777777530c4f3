/*
 * Turns a promised web response into a promised result. When the status is not OK, it fails with a
 * DataMiningException carrying the server's message; otherwise it applies the caller's transform
 * to the body.
 */
using System;
using Dalvevio.Core.Compatibility.Interfaces;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.DataMining.Interfaces
{
	internal sealed class ServerMessageExtractor : IServerMessageExtractor
	{
		public IPromise<TResult> PeelWebResponseWithMessage<TWebResult, TResult>(IPromise<WebResponse<TWebResult>> webResponse, Func<TWebResult, TResult> transform) 
			where TWebResult : class, IServerResult
		{
			return webResponse.ForwardTo(
				new Promise<TResult>(true),
				w =>
				{
					// Any status other than 200 counts as a failure, including other 2xx codes. In
					// that case the body is read as an IServerResult for its Message.
					if (w.HttpStatusCode != System.Net.HttpStatusCode.OK)
					{
						var webResult = w.Body;
						throw new DataMiningException(webResult.Message);
					}
					// The transform runs only on OK responses, and its result resolves the new
					// promise.
					return transform(w.Body);
				});
		}
	}
}
