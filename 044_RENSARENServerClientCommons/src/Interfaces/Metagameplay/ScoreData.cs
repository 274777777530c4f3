/*
 * Describes one score entry: an identifiable Id, a service Id and an event name, all three listed
 * for serialization.
 */
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class ScoreData : IJsonSerializableObject, IIdentifiable
    {
        public ulong Id { get; set; }
        /// <summary>
        /// This is a signed long, unlike the unsigned Id, so the two cannot be swapped without a
        /// conversion.
        /// </summary>
        public long ServiceId { get; set; }
        public string EventName { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<ScoreData>(this)
                .Property("Id")
                .Property("ServiceId")
                .Property("EventName")
                .Build();
        }

    }
}
