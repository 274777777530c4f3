/*
 * Carries an identifier, a display text and a numeric callback value, and exposes all three
 * through a member map for serialization.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData
{
    public class ChampionNameData : IIdentifiable, IJsonSerializableObject
    {
        public ulong Id { get; set; }
        public string DisplayedText { get; set; }
        public ulong TriggerCallback { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // All three properties are listed by string name, so renaming a property needs the
            // matching string changed here too.
            return new MemberMapBuilder<ChampionNameData>(this)
                .Property("Id")
                .Property("DisplayedText")
                .Property("TriggerCallback")
                .Build();
        }
    }
}
