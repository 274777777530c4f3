/*
 * A single web request: a request stream for the body, headers to add, and the response, read
 * either blocking or as a promise.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System.IO;
    using Promises;

    public interface IWebRequest {
        Stream GetRequestStream();
        IHttpResponse GetResponse();
        IPromise<IHttpResponse> GetResponsePromise();
        void AddHeader(string name, string value);
    }
}
