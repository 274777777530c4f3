/*
 * Groups two status effect containers, one for agents and one for the gameworld, into one object
 * whose JSON member map exposes both under their property names.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.StatusEffects;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.StatusEffects
{
    public class StatusEffectContainers : JsonFx.Json.IJsonSerializableObject
    {
        public StatusEffectContainer AgentStatusEffects { get; set; }
        public StatusEffectContainer GameworldStatusEffects { get; set; }

        #region Implementation of IJsonSerializableObject

        /// <summary>
        /// Each call builds a fresh map bound to this instance, so both entries read the property
        /// values current at serialization time.
        /// </summary>
        public IDictionary<string, JsonFx.Json.SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, JsonFx.Json.SerializableMember>
            {
                { "AgentStatusEffects", new JsonFx.Json.SerializableMember(this, "AgentStatusEffects") },
                { "GameworldStatusEffects", new JsonFx.Json.SerializableMember(this, "GameworldStatusEffects") }

            };
        }

        #endregion
    }
}
