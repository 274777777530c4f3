/*
 * Activity context whose number and string dictionaries start empty and use an AOT-compatible
 * comparer, plus a lazily created shared instance.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class NullTriggerActivityContext : ATriggerActivityContext
    {
        private static NullTriggerActivityContext sInstance;

        public static NullTriggerActivityContext Instance
        {
            // Created on first access and reused afterwards, so every caller of Instance gets the
            // same object together with any entries already added to it.
            get { return sInstance = sInstance ?? new NullTriggerActivityContext(); }
        }

        public NullTriggerActivityContext() : base(new Dictionary<string, float>(new AotCompatibleComparer<string>()), new Dictionary<string, string>(new AotCompatibleComparer<string>())) { }
    }
}
