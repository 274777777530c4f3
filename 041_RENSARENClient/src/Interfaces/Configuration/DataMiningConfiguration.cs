/*
 * Carries data mining settings through XML serialization: the typed Url and HttpTimeout are
 * skipped by the serializer and written as string elements named Url and HttpTimeout, converted on
 * each get and set.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.DataMining.Interfaces;
using System;
using System.Xml.Serialization;

namespace RENSAREN.Client.Interfaces.Configuration
{
    public sealed class DataMiningConfiguration
        : IDataMiningConfiguration
    {
        #region IDataMiningConfiguration Members

        [XmlIgnore]
        public Uri Url { get; set; }

        [UsedImplicitly]
        [XmlElement("Url")]
        public string UrlAsString
        {
            // Throws if Url is still null, so serializing needs Url assigned first.
            get { return Url.ToString(); }
            set { Url = new Uri(value, UriKind.Absolute); }
        }

        [XmlIgnore]
        public TimeSpan HttpTimeout { get; set; }

        [XmlElement("HttpTimeout")]
        [UsedImplicitly]
        public string HttpTimeoutAsString
        {
            get { return HttpTimeout.ToString(); }
            // For example, "00:00:30" becomes 30 seconds, and ToString writes it back identically.
            set { HttpTimeout = TimeSpan.Parse(value); }
        }

        #endregion IDataMiningConfiguration Members
    }
}
