namespace Dalvevio.Core.Compatibility.Networking
{
#if SIGNALR_DLL
    public
#endif
    class WebRequestContext : IWebRequestContext
    {
        public object Body { get; set; }
        public IWebSerializer RequestSerializer { get; set; }
        public IWebSerializer ResponseDeserializer { get; set; }
        public HttpRequestMethod Method { get; set; }
        public IWebErrorHandler ErrorHandler { get; set; }
    }

    public class WebRequestContextBuilder : IWebRequestContextBuilder
    {
        readonly WebRequestContext mWebRequestContext = new WebRequestContext();

        public WebRequestContextBuilder Method(HttpRequestMethod method)
        {
            mWebRequestContext.Method = method;
            return this;
        }

        public IWebRequestContextBuilder Body(object body)
        {
            mWebRequestContext.Body = body;
            return this;
        }

        public IWebRequestContextBuilder RequestSerializer(IWebSerializer serializer)
        {
            mWebRequestContext.RequestSerializer = serializer;
            return this;
        }

        public IWebRequestContextBuilder ResponseDeserializer(IWebSerializer deserializer)
        {
            mWebRequestContext.ResponseDeserializer = deserializer;
            return this;
        }

        public IWebRequestContextBuilder ErrorHandler(IWebErrorHandler errorHandler)
        {
            mWebRequestContext.ErrorHandler = errorHandler;
            return this;
        }

        internal WebRequestContext Build()
        {
            return mWebRequestContext;
        }
    }
}
