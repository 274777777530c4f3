/*
 * Turns a promise of a raw WebResponse into a promise of its body, or of a value selected from the
 * body, and raises account-system exceptions for any status other than OK. Both Peel overloads
 * forward into a new Promise. Each runs ThrowIfError inside the mapping before the body is read.
 */
using System;
using System.Net;
using Dalvevio.Core.Compatibility.Interfaces;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.AccountSystem.Interfaces;
using Dalvevio.AccountSystem.Interfaces.DTOs;

namespace Dalvevio.AccountSystem.Client
{
    internal sealed class ServerResultExtractor : IServerResultExtractor
    {
        public IPromise<TResult> Peel<TResult, TArg>(IPromise<WebResponse<TArg>> webPromise, Func<TArg, TResult> selector) where TArg : class, IServerResult
        {
            return webPromise
                .ForwardTo(new Promise<TResult>(false), (WebResponse<TArg> x) => {
                    ThrowIfError(x);
                    return selector(x.Body);
                });
        }

        private static void ThrowIfError<TArg>(WebResponse<TArg> response) where TArg : class, IServerResult
        {
            switch (response.HttpStatusCode)
            {
                case HttpStatusCode.OK:
                    break;
                case HttpStatusCode.Unauthorized:
                    // A 401 becomes a typed authorization exception only when Message exactly
                    // names an AuthorizationErrorReasonCode member. Any other 401 falls through to
                    // the generic exception.
                    if (response.Body != null && response.Body.Message != null && Enum.IsDefined(typeof(AuthorizationErrorReasonCode), response.Body.Message))
                    {
                        var code = (AuthorizationErrorReasonCode)Enum.Parse(typeof(AuthorizationErrorReasonCode), response.Body.Message);
                        throw new AccountSystemAuthorizationException(code);
                    }
                    else
                    {
                        // With no body, the status name is the message, so a 401 with a null Body
                        // gives "Unauthorized". With a body but a null Message, the message is
                        // null.
                        throw new AccountSystemException(response.Body == null ? response.HttpStatusCode.ToString() : response.Body.Message);
                    }
                default:
                    // Same message rule for every status except OK and Unauthorized; for example,
                    // a 500 with no body gives "InternalServerError".
                    throw new AccountSystemException(response.Body == null ? response.HttpStatusCode.ToString() : response.Body.Message);
            }


        }

        public IPromise<T> Peel<T>(IPromise<WebResponse<T>> webPromise) where T : class, IServerResult
        {
            return webPromise
                .ForwardTo(new Promise<T>(false), webResponse => {
                    ThrowIfError(webResponse);
                    return webResponse.Body;
                });
        }
    }
}
