/*
 * String-keyed container of reference-type objects, with an indexer, removal by key and
 * enumeration of all values.
 */
using System.Collections.Generic;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents
{
    public interface IObjectContainerComponent<T> where T : class
    {
        void Remove(string key);

        T this[string key] { get; set; }

        IEnumerable<T> Values { get; }
    }
}
