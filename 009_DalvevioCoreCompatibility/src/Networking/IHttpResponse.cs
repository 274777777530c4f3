/*
 * Minimal view of an HTTP response: its body stream, header lookup by name, status code and the
 * requested URI.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;
    using System.IO;
    using System.Net;

    public interface IHttpResponse {
        Stream GetResponseStream();
        String GetHeader(String name);
        HttpStatusCode StatusCode { get; }
        Uri RequestUri { get; }
    }
}
