/*
 * Classifies a response as an error when its status is outside 2xx and turns such a response into
 * an exception whose message holds the request URI, status code and body text.
 */
using System;
using System.IO;
using System.Net;

namespace Dalvevio.Core.Compatibility.Networking
{
    public class StatusCodeErrorHandler : IWebErrorHandler
    {
        public bool IsError(IHttpResponse response)
        {
            // Every status outside the 2xx range counts as an error; other 2xx codes such as
            // 201 and 204 are successes.
            return (int)response.StatusCode < 200 || (int)response.StatusCode > 299;
        }
        /// <summary>
        /// Null for a success; for an error the whole body is read as text, and disposing the
        /// reader disposes the response stream too.
        /// </summary>
        public Exception Create(IHttpResponse response)
        {
            if (!IsError(response))
            {
                return null;
            }
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                var body = reader.ReadToEnd();
                var webResponse = new WebResponse<string>(body, response.StatusCode, response.RequestUri);
                return new StatusCodeException(webResponse);
            }
        }

        public class StatusCodeException : Exception
        {
            public StatusCodeException(WebResponse<string> webResponse)
                : base(string.Format("Request URI: {0}, StatusCode: {1}, Response body: {2}", webResponse.RequestUri, webResponse.HttpStatusCode, webResponse.Body))
            {
            }
        }
    }
}
