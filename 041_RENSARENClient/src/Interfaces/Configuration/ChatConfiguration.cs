namespace RENSAREN.Client.Interfaces.Configuration
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Configuration parameters for chat
    /// </summary>
    public class ChatConfiguration : IChatConfiguration
    {
        /// <summary>
        ///  APP Key for request headers
        /// </summary>
        private string chatServiceAppKey;

        /// <summary>
        /// Threshold for the ChatMessages
        /// </summary>
        private int chatMessageThreshold;

        /// <summary>
        /// Uses fake service.
        /// </summary>
        private bool chatUseFakeChatService;

        /// <summary>
        /// Timeout for Rest requests
        /// </summary>
        private string httpTimeout;

        /// <summary>
        /// Interval in seconds for polling new messages
        /// </summary>
        private string pollingInterval;

        /// <summary>
        /// Url to chat service
        /// </summary>
        private string url;

        /// <summary>
        /// Enable/Disable logging via http
        /// </summary>
        private bool loggingEnabled;

        /// <summary>
        /// Gets or sets the chatServiceAppKey.
        /// </summary>
        public string ChatServiceAppKey
        {
            get
            {
                return this.chatServiceAppKey;
            }

            set
            {
                this.chatServiceAppKey = value;
            }
        }

        /// <summary>
        /// Gets or sets the chatMessageThreshold.
        /// </summary>
        public int ChatMessageThreshold
        {
            get
            {
                return this.chatMessageThreshold;
            }

            set
            {
                this.chatMessageThreshold = value;
            }
        }

        /// <summary>
        /// Gets or sets the chatUseFakeChatService.
        /// </summary>
        public bool UseFakeChatService
        {
            get
            {
                return this.chatUseFakeChatService;
            }

            set
            {
                this.chatUseFakeChatService = value;
            }
        }

        /// <summary>
        /// Gets the httptTimeOut as TimeSpan
        /// </summary>
        [XmlIgnore]
        public TimeSpan HttpTimeout
        {
            get
            {
                // Parsed on every read, never cached. It throws ArgumentNullException if the
                // HttpTimeout element was absent, and FormatException or OverflowException for
                // malformed text. For example, "00:00:30" is 30 seconds, while a bare "30" is read
                // as 30 days.
                return TimeSpan.Parse(this.HttpTimeoutAsString);
            }
        }

        /// <summary>
        /// Gets or sets the HttpTimeout as string
        /// </summary>
        [XmlElement("HttpTimeout")]
        public string HttpTimeoutAsString
        {
            get
            {
                return this.httpTimeout;
            }

            // The text is stored without any check, so a malformed value fails only later, when
            // HttpTimeout is read.
            set
            {
                this.httpTimeout = value;
            }
        }

        /// <summary>
        /// Gets the polling interval as TimeSpan
        /// </summary>
        [XmlIgnore]
        public TimeSpan PollingInterval
        {
            get
            {
                // This parses the same way as HttpTimeout. A bare integer means days, so a 5
                // second interval must be written "00:00:05". Nothing here converts a plain number
                // of seconds.
                return TimeSpan.Parse(this.PollingIntervalAsString);
            }
        }

        /// <summary>
        /// Gets or sets the PollingInterval as string
        /// </summary>
        [XmlElement("PollingInterval")]
        public string PollingIntervalAsString
        {
            get
            {
                return this.pollingInterval;
            }

            // This is unchecked like HttpTimeoutAsString, so errors appear only when
            // PollingInterval is read.
            set
            {
                this.pollingInterval = value;
            }
        }

        /// <summary>
        /// Gets or sets the Url.
        /// </summary>
        public string Url
        {
            get
            {
                return this.url;
            }

            set
            {
                this.url = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not logging via http is enabled.
        /// </summary>
        public bool LoggingEnabled
        {
            get
            {
                return this.loggingEnabled;
            }

            set
            {
                this.loggingEnabled = value;
            }
        }
    }
}
