/*
 * Loads composites from an index name, getting each composite's stream through the supplied
 * callback, and returns them keyed by name, raising OnCompositeLoaded for each one.
 */
namespace Dalvevio.Core.Compatibility.Loading {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Serialization;

    public interface IJsonCompositeLoader {
        IJsonFxSerializer JsonFxSerializer { get; }
        IDictionary<string, IComposite> Load(string indexName, Func<string, Stream> getStreamForComposite);
        event Action<string, IComposite> OnCompositeLoaded;
    }
}
