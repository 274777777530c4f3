/*
 * Tells whether a response is an error and builds the exception for it.
 */
namespace Dalvevio.Core.Compatibility.Networking {
    using System;

    public interface IWebErrorHandler {
        Exception Create(IHttpResponse response);
        bool IsError(IHttpResponse response);
    }
}
