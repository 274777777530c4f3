/*
 * Turns failed HTTP responses from the matchmaking service into MatchmakingClientException: the
 * body is read as text and parsed as the JSON error envelope.
 */
using System;
using System.IO;
using System.Net;
using Dalvevio.Matchmaking.Client.DataTransferObjects;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Serialization;

namespace Dalvevio.Matchmaking.Client {
    public sealed class MatchmakingErrorHandler : IWebErrorHandler {
        static string GetResponseBody(IHttpResponse response) {
            string responseBody;
            using (var sr = new StreamReader(response.GetResponseStream())) {
                responseBody = sr.ReadToEnd();
            }
            return responseBody;
        }
        static MatchmakingServiceException ParseBody(string responseBody) {
            return new JsonFxSerializer(true).Deserialize<MatchmakingServiceException>(responseBody);
        }
        public bool IsError(IHttpResponse response) {
            // Any status other than 200 counts as an error, including other 2xx codes such as 204.
            return response.StatusCode != HttpStatusCode.OK;
        }
        public Exception Create(IHttpResponse response) {
            // Returns null for 200, matching IsError.
            if (response.StatusCode == HttpStatusCode.OK) {
                return null;
            }
            var responseBody = GetResponseBody(response);
            try {
                MatchmakingServiceException matchmakingServiceException = ParseBody(responseBody);
                return new MatchmakingClientException(matchmakingServiceException);
            } catch (Exception excepttion) {
                return new MatchmakingClientException(string.Format("Error parsing response body:\n{0}", responseBody), excepttion);
            }
        }
    }
}
