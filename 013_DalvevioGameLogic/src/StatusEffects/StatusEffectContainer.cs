/*
 * Holds status effect definitions keyed by id and serializes them to JSON as a single
 * "StatusEffects" member backed by the base class's SerializableValuesMember.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace Dalvevio.GameLogic.StatusEffects
{
    public class StatusEffectContainer : ADictionaryContainerOfIdentifiables<Effects.StatusEffect>, IJsonSerializableObject {
        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
            {
                { "StatusEffects", SerializableValuesMember }
            };
        }
    }
}
