/*
 * Keeps player level data in one private list, which feeds the base container through Source and
 * is exposed for JSON under the member name Levels, so both views always see the same entries.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using Dalvevio.Core.Compatibility.Serialization;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class PlayerLevelContainer : AContainerOfIdentifiables<PlayerLevelData>, IJsonSerializableObject
    {
        /// <summary>
        /// This where we store all of our level (only Data objects).
        /// </summary>
        private readonly IList<PlayerLevelData> mLevels = new List<PlayerLevelData>();

        protected override IEnumerable<PlayerLevelData> Source
        {
            get
            {
                return mLevels;
            }
        }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<PlayerLevelContainer>(this)
                .List("Levels", c => c.mLevels)
                .Build();
        }

        /// <summary>
        /// Appends without checking for duplicates or null, and the base container reads the same
        /// list through Source.
        /// </summary>
        public void Add(PlayerLevelData level)
        {
            mLevels.Add(level);
        }
    }
}
