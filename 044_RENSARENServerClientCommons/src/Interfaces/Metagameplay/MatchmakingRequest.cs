/*
 * Defines mission and matchmaking requests whose JSON member maps are built in two steps.
 * MissionRequest first adds MatchType and AvatarName, then appends whatever GetAdditionalMembers
 * yields. MatchmakingRequest overrides that hook to add Players, so a subclass extends the map
 * without rebuilding the base entries.
 */
using System;
using System.Collections.Generic;

using Dalvevio.Core.Compatibility.Functional;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class MissionRequest : IJsonSerializableObject
    {
        public MatchType MatchType
        {
            get;
            set;
        }

        public String AvatarName
        {
            get;
            set;
        }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            var serializableMembers = new Dictionary<string, SerializableMember>
            {
                { "MatchType", new SerializableMember(this, "MatchType") },
                { "AvatarName", new SerializableMember(this, "AvatarName") }
            };

            // Each yielded pair goes through Dictionary.Add, which throws ArgumentException if a
            // subclass yields a key already present, such as MatchType.
            GetAdditionalMembers().Apply(m => serializableMembers.Add(m.Key, m.Value));

            return serializableMembers;
        }

        protected virtual IEnumerable<KeyValuePair<String, SerializableMember>> GetAdditionalMembers()
        {
            // The base request adds nothing: yield break gives an empty sequence, leaving only the
            // two base members.
            yield break;
        }
    }

    public class MatchmakingRequest : MissionRequest
    {
        public String[] Players
        {
            get;
            set;
        }

        protected override IEnumerable<KeyValuePair<String, SerializableMember>> GetAdditionalMembers()
        {
            yield return new KeyValuePair<String, SerializableMember>(
                "Players", new SerializableMember(this, "Players"));
        }
    }
}
