/*
 * Exposes the skins of a presentation-data object as an enumerable collection indexed by skin id,
 * reading through to that object on each enumeration or lookup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    using IPresentationData = Interfaces.Gameworld.StaticGameData.IPresentationData;

    public class SkinCollection : ISkinCollection
    {
        private readonly IPresentationData mPresentationData;

        public SkinCollection(IPresentationData presentationData)
        {
            mPresentationData = presentationData;
        }

        public IEnumerator<ISkinData> GetEnumerator()
        {
            // Cast checks each element lazily, so a skin that isn't an ISkinData throws
            // InvalidCastException only when the enumeration reaches it.
            return mPresentationData.AllSkins.Cast<ISkinData>().GetEnumerator();
        }
        /// <summary>
        /// Delegates to the generic enumerator so both yield the same sequence.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public ISkinData this[ulong skinId]
        {
            // What an unknown id returns is decided by Skins, not here.
            get { return mPresentationData.Skins(skinId); }
        }
    }
}
