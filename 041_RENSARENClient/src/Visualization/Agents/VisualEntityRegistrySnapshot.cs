/*
 * Holds captured visual state per entity. An integer key maps to an Entry, whose dictionary maps
 * string keys to generic visual entity snapshots; both dictionaries start empty.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.Visualization.Agents
{
    public class VisualEntityRegistrySnapshot
    {
        public Dictionary<int, Entry> EntitySnapshots { get; set; } = new Dictionary<int, Entry>();

        public class Entry
        {
            public Dictionary<string, IGenericVisualEntitySnapshot> Snapshots { get; set; } = new Dictionary<string, IGenericVisualEntitySnapshot>();
        }
    }
}
