namespace Dalvevio.Matchmaking.Client {
    using System;
    using Dalvevio.Core.Compatibility.Serialization;
    using Dalvevio.Matchmaking.Client.DataTransferObjects;

    /// <summary>
    ///     Represents a an exception when a matchmaking service call failed.
    /// </summary>
    public sealed class MatchmakingClientException : Exception {
        #region Properties

        /// <summary>
        ///     Gets the matchmaking service exception.
        /// </summary>
        /// <value>
        ///     The matchmaking service exception.
        /// </value>
        public MatchmakingServiceException MatchmakingServiceException { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="MatchmakingClientException" /> class.
        /// </summary>
        /// <param name="matchmakingServiceException">The matchmaking service exception.</param>
        public MatchmakingClientException(MatchmakingServiceException matchmakingServiceException)
            : base(new JsonFxSerializer(true).Serialize(matchmakingServiceException)) {
            // The base message is already the serialized form of these details, so callers can
            // read the structured fields here instead of parsing the message. The
            // message-and-cause constructor never sets this property, so it stays null there and
            // callers must check before using it.
            this.MatchmakingServiceException = matchmakingServiceException;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MatchmakingClientException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public MatchmakingClientException(string message, Exception innerException)
            : base(message, innerException) {
        }

        #endregion
    }
}
