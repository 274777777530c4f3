/*
 * Holds the data-mining endpoint URL and HTTP timeout, each marked with XmlIgnore.
 */
using System;
using System.Xml.Serialization;

namespace RENSAREN.Client.Interfaces.Configuration
{
    public interface IDataMiningConfiguration
    {
        [XmlIgnore]
        Uri Url { get; set; }
        [XmlIgnore]
        TimeSpan HttpTimeout { get; set; }
    }
}
