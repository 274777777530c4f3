/*
 * Declares the verbs of an HTTP client whose calls all share one shape: a path, a ContentType,
 * header entries, request parameters as name-to-object pairs, and an HttpEventHandler for the
 * reply. Being internal, it is visible only inside its own assembly.
 */
using System.Collections;
using System.Collections.Generic;

namespace FENREREN.Core.Network
{
    /// <summary>
    /// REST calls relative to a base URL, each returned as a coroutine that calls responseHandler
    /// once the answer is in.
    /// </summary>
    internal interface IHttpAsyncClient
    {
        IEnumerator getMethod(string path, ContentType contentType,
            Dictionary<string, string> header, Dictionary<string, object> requestParams, HttpEventHandler responseHandler);

        IEnumerator postMethod(string path, ContentType contentType,
            Dictionary<string, string> header, Dictionary<string, object> requestParams, HttpEventHandler responseHandler);

        /// <summary>
        /// Differs from the overload above only in the saveCookie flag, which sits between header
        /// and requestParams.
        /// </summary>
        IEnumerator postMethod(string path, ContentType contentType,
            Dictionary<string, string> header, bool saveCookie, Dictionary<string, object> requestParams, HttpEventHandler responseHandler);

        IEnumerator putMethod(string path, ContentType contentType,
            Dictionary<string, string> header, Dictionary<string, object> requestParams, HttpEventHandler responseHandler);

        IEnumerator deleteMethod(string path, ContentType contentType,
            Dictionary<string, string> header, Dictionary<string, object> requestParams, HttpEventHandler responseHandler);
    }
}
