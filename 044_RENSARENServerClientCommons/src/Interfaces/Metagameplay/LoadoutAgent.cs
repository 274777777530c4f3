using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// One agent of a loadout: which character or ship, in which skin. Two entries with the same
    /// template and skin are equal.
    /// </summary>
    public class LoadoutAgent : IJsonSerializableObject, IEquatable<LoadoutAgent>
    {
        public ulong TemplateId { get; set; }
        public ulong SkinId { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<LoadoutAgent>(this)
                .Property("TemplateId")
                .Property("SkinId")
                .Build();
        }

        public bool Equals(LoadoutAgent other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return TemplateId == other.TemplateId && SkinId == other.SkinId;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LoadoutAgent);
        }

        public override int GetHashCode()
        {
            return (TemplateId.GetHashCode() * 397) ^ SkinId.GetHashCode();
        }
    }
}
