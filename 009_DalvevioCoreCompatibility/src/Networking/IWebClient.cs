/*
 * Web client whose current calls return a promise of a typed WebResponse and take per-request
 * settings through a builder callback, alongside a default context set with SetDefaultContext. It
 * exposes the synchronization context it works with, and keeps obsolete blocking overloads that
 * take an explicit encoder and decoder serializer and return the bare response type.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;
    using Promises;
    using Threading;

    public interface IWebClient {
        void SetDefaultContext(Action<IWebRequestContextBuilder> with);

        /// <summary>
        /// The only GET overload taking just the URL; the others need a builder callback.
        /// </summary>
        IPromise<WebResponse<TResponse>> Get<TResponse>(string url) where TResponse : class;
        IPromise<WebResponse<TResponse>> Get<TResponse>(string url, Action<IWebRequestContextBuilder> with) where TResponse : class;
        IPromise<WebResponse<TResponse>> Post<TResponse>(string url, Action<IWebRequestContextBuilder> with) where TResponse : class;
        IPromise<WebResponse<TResponse>> Patch<TResponse>(string url, Action<IWebRequestContextBuilder> with) where TResponse : class;

        ISynchronizationContext SynchronizationContext { get; }

        /// <summary>
        /// Obsolete blocking form: the request goes through encoder, the reply through decoder, and
        /// the bare response type is returned.
        /// </summary>
        [Obsolete("Use Get<TResponse> instead")]
        TResponse Get<TRequest, TResponse>(string url, TRequest request, IWebSerializer encoder, IWebSerializer decoder) where TRequest : class where TResponse : class;

        [Obsolete("Use Post<TResponse> instead")]
        TResponse Post<TRequest, TResponse>(string url, TRequest request, IWebSerializer encoder, IWebSerializer decoder) where TRequest : class where TResponse : class;

        [Obsolete("Use Patch<TResponse> instead")]
        TResponse Patch<TRequest, TResponse>(string url, TRequest request, IWebSerializer encoder, IWebSerializer decoder) where TRequest : class where TResponse : class;
    }
}
