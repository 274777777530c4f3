/*
 * Client settings that can be XML-serialized: BaseUri and Timeout are excluded and round-trip
 * through string properties instead.
 */
using System;
using System.Xml.Serialization;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.Matchmaking.Client {
    [Serializable]
    public sealed class MatchmakingClientConfig {
        public string PlayerId { get; set; }
        public string GameName { get; set; }
        [XmlIgnore] public Uri BaseUri { get; set; }
        [XmlIgnore] public TimeSpan Timeout { get; set; }
        [XmlElement("BaseUri")] //$NON-NLS-1$
        [UsedImplicitly] public string BaseUriAsString {
            get { return BaseUri.ToString(); }
            // Must be an absolute URI; a relative one throws UriFormatException.
            set { BaseUri = new Uri(value, UriKind.Absolute); }
        }
        [XmlElement("Timeout")] //$NON-NLS-1$
        [UsedImplicitly] public string TimeoutAsString {
            get { return Timeout.ToString(); }
            // Uses TimeSpan format, e.g. "00:00:30" for thirty seconds.
            set { Timeout = TimeSpan.Parse(value); }
        }
    }
}
