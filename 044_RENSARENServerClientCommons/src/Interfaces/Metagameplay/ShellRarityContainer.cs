/*
 * Stores AetherShellRarity entries in a private list. The identifiable-container base class reads
 * that list through Source, and the member map exposes it to serialization.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class ShellRarityContainer : AContainerOfIdentifiables<AetherShellRarity>, IJsonSerializableObject
    {
        /// <summary>
        /// The field is readonly, so Source and the member map always share this one list.
        /// </summary>
        readonly IList<AetherShellRarity> mRarities =
            new List<AetherShellRarity>();

        protected override IEnumerable<AetherShellRarity> Source => mRarities;

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<ShellRarityContainer>(this)
                      .List("Rarities", c => c.mRarities)
                      .Build();
        }

        /// <summary>
        /// Appends the rarity as given; duplicates and null are not filtered.
        /// </summary>
        public void Add(AetherShellRarity rarity)
        {
            mRarities.Add(rarity);
        }
    }
}
