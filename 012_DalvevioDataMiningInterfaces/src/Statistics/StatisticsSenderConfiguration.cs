/*
 * Serializable settings for the statistics sender: server id, network sender name, cache size,
 * batch limit and throttling interval.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System;
    using System.Xml.Serialization;

    using Dalvevio.Core.Compatibility.Annotations;

    [Serializable]
    [DataOnlyObject]
    public sealed class StatisticsSenderConfiguration
    {
        public string ServerId { get; set; }
        public string NetworkSender { get; set; }

        public int CacheSize { get; set; }
        public int BatchLimit { get; set; }

        /// <summary>
        /// XmlSerializer skips the TimeSpan and uses the string property below instead, for example
        /// 00:00:05 for five seconds.
        /// </summary>
        [XmlIgnore]
        public TimeSpan ThrottlingInterval { get; set; }

        [XmlElement("ThrottlingInterval")]
        public string ThrottlingIntervalAsString
        {
            get
            {
                return ThrottlingInterval.ToString();
            }

            set
            {
                // TimeSpan.Parse throws on null or malformed text.
                ThrottlingInterval = TimeSpan.Parse(value);
            }
        }
    }
}
