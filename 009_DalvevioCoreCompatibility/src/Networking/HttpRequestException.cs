/*
 * A WebException whose message is the body of the failed response, when there is one; the original
 * status, response and inner exception are kept.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Permissions;

namespace Dalvevio.Core.Compatibility.Networking
{
    [Serializable]
    public class HttpRequestException : WebException
    {
        public HttpRequestException(WebException webException)
            : base(ReadResponseMessage(webException), webException, webException.Status, webException.Response)
        {
        }

        private static string ReadResponseMessage(WebException webException)
        {
            string responseMessage = null;
            // Reading the body consumes the response stream and closes it.
            Stream stream = webException.Response == null ? null : webException.Response.GetResponseStream();
            if (stream != null)
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    responseMessage = reader.ReadToEnd();
                }
                stream.Close();
            }
            // The original message is used only when there is no response or no stream; an empty
            // body gives an empty message.
            return responseMessage ?? webException.Message;
        }
    }
}
