/*
 * Holds tile effects in one private list that serves both as the Source the base container reads
 * and as the TileEffects list in JSON.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class TileEffectContainer : AContainerOfIdentifiables<TileEffect>, JsonFx.Json.IJsonSerializableObject
    {
        private readonly IList<TileEffect> mTileEffects = new List<TileEffect>();

        protected override IEnumerable<TileEffect> Source
        {
            get { return mTileEffects; }
        }

        #region Implementation of IJsonSerializableObject

        public IDictionary<string, JsonFx.Json.SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<TileEffectContainer>(this)
                .List("TileEffects", c => c.mTileEffects)
                .Build();
        }

        #endregion

        /// <summary>
        /// Appends without checking for an existing Id, so duplicates are kept in insertion order.
        /// </summary>
        public void Add(TileEffect tileEffect)
        {
            mTileEffects.Add(tileEffect);
        }
    }
}
