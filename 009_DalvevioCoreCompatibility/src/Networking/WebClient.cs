using System;
using System.Net;
#if CSHARP
using Dalvevio.Core.Compatibility.Annotations;
#endif
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Threading;

namespace Dalvevio.Core.Compatibility.Networking
{
    public class WebClient : IWebClient
    {
        readonly ISynchronizationContext mSynchronizationContext;

        public IWebClientImpl WebClientImpl { get; private set; }

        public ISynchronizationContext SynchronizationContext { get { return mSynchronizationContext; } }

        Action<IWebRequestContextBuilder> mDefaultContextBuilder = _ => { };

        public WebClient(IWebClientImpl webClientImpl) : this(webClientImpl, TransientSynchronizationContext.Instance)
        {
        }

        public WebClient(IWebClientImpl webClientImpl, ISynchronizationContext synchronizationContext)
        {
            mSynchronizationContext = synchronizationContext;
            WebClientImpl = webClientImpl;
        }

        [Obsolete("Use Get<TResponse> instead")]
        public TResponse Get<TRequest, TResponse>(string url, TRequest request, IWebSerializer encoder, IWebSerializer decoder)
            where TRequest : class
            where TResponse : class
        {
            try
            {
                return Get<TResponse>(url, @with => @with.Body(request)
                        .RequestSerializer(encoder)
                        .ResponseDeserializer(decoder))
                    .Value
                    .Body;
            }
            catch (PromiseHasError exception)
            {
                var webException = exception.InnerException as WebException;

                if (webException == null)
                {
                    throw exception.InnerException;
                }

                throw new WebClientException("Cannot process Get request to " + url, webException);
            }
            catch (WebException exception)
            {
                throw new WebClientException("Cannot process Get request to " + url, exception);
            }
        }

        [Obsolete("Use Post<TResponse> instead")]
        public TResponse Post<TRequest, TResponse>(string url, TRequest request, IWebSerializer encoder, IWebSerializer decoder)
            where TRequest : class
            where TResponse : class
        {
            try
            {
                return Post<TResponse>(url, @with => @with.Body(request)
                        .RequestSerializer(encoder)
                        .ResponseDeserializer(decoder))
                    .Value
                    .Body;
            }
            catch (PromiseHasError exception)
            {
                var webException = exception.InnerException as WebException;

                if (webException == null)
                {
                    throw exception.InnerException;
                }

                throw new WebClientException(string.Format("Cannot process Post request to {0}", url), webException);
            }
            catch (WebException exception)
            {
                throw new WebClientException("Cannot process Post request to " + url, exception);
            }
        }

        [Obsolete("Use Patch<TResponse> instead")]
        public TResponse Patch<TRequest, TResponse>(string url, TRequest request, IWebSerializer encoder, IWebSerializer decoder)
            where TRequest : class
            where TResponse : class
        {
            try
            {
                return Patch<TResponse>(url, @with => @with.Body(request)
                        .RequestSerializer(encoder)
                        .ResponseDeserializer(decoder))
                    .Value
                    .Body;
            }
            catch (PromiseHasError exception)
            {
                var webException = exception.InnerException as WebException;

                if (webException == null)
                {
                    throw exception.InnerException;
                }

                throw new WebClientException(string.Format("Cannot process Patch request to {0}", url), webException);
            }
        }

        public void SetDefaultContext(Action<IWebRequestContextBuilder> with)
        {
            mDefaultContextBuilder = with;
        }
        public IPromise<WebResponse<TResponse>> Get<TResponse>(string url, Action<IWebRequestContextBuilder> with) where TResponse : class
        {
            return WebClientImpl.ProcessRequest<TResponse>(url,
                HttpRequestMethod.Get,
                b =>
                {
                    mDefaultContextBuilder.Invoke(b);
                    with.Invoke(b);
                });
        }

        public IPromise<WebResponse<TResponse>> Get<TResponse>(string url) where TResponse : class
        {
            return WebClientImpl.ProcessRequest<TResponse>(url,
                HttpRequestMethod.Get,
                mDefaultContextBuilder);
        }

        public IPromise<WebResponse<TResponse>> Post<TResponse>(string url, Action<IWebRequestContextBuilder> with) where TResponse : class
        {
            return WebClientImpl.ProcessRequest<TResponse>(url, HttpRequestMethod.Post,
                b =>
                {
                    mDefaultContextBuilder.Invoke(b);
                    with.Invoke(b);
                });
        }

        public IPromise<WebResponse<TResponse>> Patch<TResponse>(string url, Action<IWebRequestContextBuilder> with)
            where TResponse : class
        {
            return WebClientImpl.ProcessRequest<TResponse>(url, HttpRequestMethod.Patch, b =>
            {
                mDefaultContextBuilder.Invoke(b);
                with.Invoke(b);
            });
        }
    }
}
