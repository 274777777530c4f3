using System;
using System.Net;
using System.Net.Sockets;
#if CSHARP
using Dalvevio.Core.Compatibility.Annotations;
#endif

namespace Dalvevio.Core.Compatibility.Networking
{
    [Serializable]
    public class WebClientException : WebException
    {
        public System.Net.HttpStatusCode HttpStatusCode { get; private set; }

        public WebClientException(string message, WebException innerException) : base(message, innerException, innerException.Status, innerException.Response)
        {
            HttpStatusCode = HttpStatusCode.OK;
            if (innerException.Response != null)
            {
                HttpStatusCode = ((HttpWebResponse)innerException.Response).StatusCode;
                return;
            }

            if (innerException.InnerException is SocketException)
            {
                HttpStatusCode = HttpStatusCode.ServiceUnavailable;
                return;
            }

            switch (innerException.Status)
            {
                case WebExceptionStatus.ProtocolError:
                    HttpStatusCode = HttpStatusCode.BadRequest;
                    break;
                case WebExceptionStatus.NameResolutionFailure:
                    HttpStatusCode = HttpStatusCode.ServiceUnavailable;
                    break;
                case WebExceptionStatus.Timeout:
                    HttpStatusCode = HttpStatusCode.RequestTimeout;
                    break;
            }
        }

        public WebClientException(HttpStatusCode httpStatusCode)
        {
            HttpStatusCode = httpStatusCode;
        }
    }
}
