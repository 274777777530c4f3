/*
 * Obsolete web client whose calls return a promise of the bare response type and take request
 * settings through a context builder callback.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;
    using Promises;

    [Obsolete("Delete once IWebClient is finished")]
    public interface INewWebClient {
        /// <summary>
        /// Sets a builder callback as the default context for requests.
        /// </summary>
        void SetDefaultContext(Action<IWebRequestContextBuilder> with);
        IPromise<TResponse> Get<TResponse>(string url, Action<IWebRequestContextBuilder> with) where TResponse : class;
        IPromise<TResponse> Post<TResponse>(string url, Action<IWebRequestContextBuilder> with) where TResponse : class;
    }
}
