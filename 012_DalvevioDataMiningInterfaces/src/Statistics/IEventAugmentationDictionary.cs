/*
 * Stores key-value data entries per event target and returns them as a dictionary for that target.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System.Collections.Generic;

    internal interface IEventAugmentationDictionary
    {
        void Add(IEventTarget eventTarget, IEnumerable<KeyValuePair<string, object>> dataEntries);
        Dictionary<string, object> Get(IEventTarget eventTarget);
    }
}
