/*
 * Exception carrying the service's error envelope when one was parsed; otherwise it holds just a
 * message, optionally wrapping the parsing failure.
 */
using System;

using System.Text;
using Dalvevio.Matchmaking.Client.DataTransferObjects;


namespace Dalvevio.Matchmaking.Client {
    public sealed class MatchmakingClientException : Exception {
        public string ServiceExceptionType { get; set; }
        public MatchmakingServiceException MatchmakingServiceException { get; set; }
        public MatchmakingClientException(MatchmakingServiceException matchmakingServiceException) : this(ConvertToMessage(matchmakingServiceException)) {
            MatchmakingServiceException = matchmakingServiceException;
        }

        public MatchmakingClientException(string message) : base(message) {
        }

        public MatchmakingClientException(string message, Exception innerException) : base(message, innerException) {
        }
        static string ConvertToMessage(MatchmakingServiceException matchmakingServiceException) {
            var sb = new StringBuilder();
            // Each error is appended as its code and then its message, with a newline between
            // errors but not between code and message.
            foreach (var error in matchmakingServiceException.Errors) {
                if (sb.Length > 0) {
                    sb.Append(Environment.NewLine);
                }
                sb.Append("Error code: " + error.ErrorCode);
                sb.Append("Error message: " + error.ErrorMessage);
            }
            // The type-name header is inserted at the front after the loop, with no separator
            // before the first error.
            sb.Insert(0, "Matchmaking error: " + matchmakingServiceException.TypeName);
            return sb.ToString();
        }
    }
}
