// Stand-in for the JsonFx fork's JsonWriterSettings and JsonReaderSettings: the options the parts
// set (type hints, reference hints, pretty printing, depth limit, object factory, log).
using System;
using System.Collections.Generic;

namespace JsonFx.Json
{
    public class JsonWriterSettings
    {
        public JsonWriterSettings()
        {
            MaxDepth = 25;
        }

        /// <summary>
        /// Honour XmlIgnore and the names of XmlElement/XmlAttribute as well as the Json attributes.
        /// </summary>
        public bool UseXmlSerializationAttributes { get; set; }

        /// <summary>
        /// Name of the member that carries an object's type; null or empty writes no type hints.
        /// </summary>
        public string TypeHintName { get; set; }

        /// <summary>
        /// Name of the member that carries an object's reference id; null or empty writes every
        /// occurrence of an object in full.
        /// </summary>
        public string ReferenceHintName { get; set; }

        public bool PrettyPrint { get; set; }

        /// <summary>
        /// Objects and arrays nested deeper than this make the writer throw.
        /// </summary>
        public int MaxDepth { get; set; }
    }

    public class JsonReaderSettings
    {
        private readonly Dictionary<string, object> mReferences = new Dictionary<string, object>();

        public string TypeHintName { get; set; }

        /// <summary>
        /// When set, an object holding this member registers itself under its value, and an object
        /// holding only this member stands for the object registered under that value. The
        /// registry lives as long as these settings, so it spans several documents.
        /// </summary>
        public string ReferenceHintName { get; set; }

        /// <summary>
        /// Creates the instances of classes being read; when null the type's parameterless
        /// constructor (of any visibility) is used.
        /// </summary>
        public Func<Type, object> ObjectFactoryFunction { get; set; }

        /// <summary>
        /// Receives the reader's notes (members skipped, hints not understood).
        /// </summary>
        public Action<string> LogAction { get; set; }

        internal IDictionary<string, object> References { get { return mReferences; } }

        internal void Log(string message)
        {
            var log = LogAction;
            if (log != null) log(message);
        }
    }
}
