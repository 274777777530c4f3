/*
 * Indexes a dynamic window data collection by Id once, at construction, and returns an entry as
 * object by its id, throwing when the id is not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.DynamicWindows
{
    public class DynamicContentLookup : IDynamicContentLookup
    {
        private readonly IDictionary<ulong, object> mDictionary;

        public DynamicContentLookup(IDynamicWindowDataCollection dynamicWindowDataCollection)
        {
            // ToDictionary throws on a repeated Id, so every entry in the collection needs a
            // distinct id.
            mDictionary = dynamicWindowDataCollection.ToDictionary(d => d.Id, d => (object)d, new AotCompatibleComparer<ulong>());
        }

        public object Get(ulong contentId)
        {
            object result;
            // On a miss, TryGetValue leaves result null, so the null check below is the not-found
            // test.
            mDictionary.TryGetValue(contentId, out result);
            if (result == null) throw new InvalidOperationException(string.Format("Type with ID {0} is not found in the DynamicContentLookup! Make sure to use GameLogicIDs.DynamicWindowDataIds.xxx to request a dynamic content!", GameLogicIDsExtensions.IdToString(contentId, typeof(GameLogicIDs.DynamicWindowDataIds))));
            return result;
        }
    }
}
