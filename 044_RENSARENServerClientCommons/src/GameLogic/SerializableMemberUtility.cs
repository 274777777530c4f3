/*
 * Pairs a property name with a SerializableMember for that property on the target, so effects can
 * yield their extra serialized properties without writing each name twice.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.GameLogic
{
    public static class SerializableMemberUtility
    {
        public static KeyValuePair<string, SerializableMember> CreateForProperty(object target, string propertyName)
        {
            return new KeyValuePair<string, SerializableMember>(propertyName, new SerializableMember(target, propertyName));
        }
    }
}
