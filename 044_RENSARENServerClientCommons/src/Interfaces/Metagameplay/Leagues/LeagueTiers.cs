using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues
{
    /// <summary>
    /// The tiers of a league in the order they were loaded, looked up by id.
    /// </summary>
    public class LeagueTiers : AContainerOfIdentifiables<LeagueTier>, IJsonSerializableObject
    {
        readonly IList<LeagueTier> mTiers = new List<LeagueTier>();

        protected override IEnumerable<LeagueTier> Source => mTiers;

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<LeagueTiers>(this)
                      .List("Tiers", c => c.mTiers)
                      .Build();
        }

        /// <summary>
        /// Appends as is; duplicate Ids are not rejected.
        /// </summary>
        public void Add(LeagueTier tier)
        {
            mTiers.Add(tier);
        }
    }
}
