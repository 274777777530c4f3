/*
 * Describes one rate dialogue trigger achievement by its Id alone. That Id fulfils IIdentifiable
 * and is the only member listed for serialization.
 */
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class RateDialogueTriggerAchievementData : IJsonSerializableObject, IIdentifiable
    {
        public ulong Id { get; set; }


        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<RateDialogueTriggerAchievementData>(this)
                .Property("Id")
                .Build();
        }

    }
}
