/*
 * Describes one score display entry, pairing its own Id with a score Id and a skill Id. All three
 * are listed for serialization.
 */
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class ScoreDisplayData : IJsonSerializableObject, IIdentifiable
    {
        public ulong Id { get; set; }
        /// <summary>
        /// This is a ulong, the same type as ScoreData.Id, so the two can be compared without a
        /// conversion.
        /// </summary>
        public ulong ScoreId { get; set; }
        public ulong SkillId { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<ScoreDisplayData>(this)
                .Property("Id")
                .Property("ScoreId")
                .Property("SkillId")
                .Build();
        }

    }
}
