/*
 * Unwraps web responses delivered as promises, turning any status other than 200 OK into a
 * ChatAndFriendsException. Each method forwards the incoming promise into a new Promise
 * constructed with false and supplies a converter. The converter throws for non-OK statuses and
 * otherwise returns the body or a value selected from it.
 */
using System;
using System.Net;
using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Interfaces;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations
{
    internal sealed class ServerResultExtractor : IServerResultExtractor
    {
        /// <summary>
        /// The selector runs only on OK responses; for other statuses the exception text is the
        /// server's Message taken from the body.
        /// </summary>
        public IPromise<TResult> Peel<TResult, TArg>(IPromise<WebResponse<TArg>> webPromise, Func<TArg, TResult> selector) where TArg: class, IServerResult
        {
            return webPromise.ForwardTo(new Promise<TResult>(false), x =>
            {
                if (x.HttpStatusCode != HttpStatusCode.OK)
                {
                    throw new ChatAndFriendsException(x.Body.Message);
                }

                return selector(x.Body);
            });
        }

        /// <summary>
        /// Applies the same status check as above but returns the whole body, for callers that need
        /// more than one field of it.
        /// </summary>
        public IPromise<T> Peel<T>(IPromise<WebResponse<T>> webPromise) where T : class, IServerResult
        {
            return webPromise.ForwardTo(new Promise<T>(false), webResponse =>
                                                           {
                                                               if (webResponse.HttpStatusCode != HttpStatusCode.OK)
                                                               {
                                                                   throw new ChatAndFriendsException(webResponse.Body.Message);
                                                               }

                                                               return webResponse.Body;
                                                           });
        }

        /// <summary>
        /// Handles bodies not bound to IServerResult, which have no Message, so the exception text
        /// is the status name, for example NotFound for a 404.
        /// </summary>
        public IPromise<T> PeelWithoutMessage<T>(IPromise<WebResponse<T>> webPromise) where T: class
        {
            return webPromise.ForwardTo(new Promise<T>(false), webResponse =>
                                                          {
                                                              if (webResponse.HttpStatusCode != HttpStatusCode.OK)
                                                              {
                                                                  throw new ChatAndFriendsException(webResponse.HttpStatusCode.ToString());
                                                              }

                                                              return webResponse.Body;
                                                          });
        }
    }
}
