/*
 * Represents a window with no content. Its only member is an Id, which the constructor fills with
 * a fixed identifier and which is serialized through a hand-built member map.
 */
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData
{
    public class EmptyData : IIdentifiable, IJsonSerializableObject
    {
        #region Constructors

        public EmptyData()
        {
            // Every new instance gets the same fixed id from GameLogicIDs, but the public setter
            // can still replace it.
            Id = GameLogicIDs.DynamicWindowDataIds.EmptyData;
        }

        #endregion Constructors

        #region Properties

        public ulong Id { get; set; }

        #endregion Properties

        #region IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // The map is built directly rather than with MemberMapBuilder and has one entry, keyed
            // "Id".
            return new Dictionary<string, SerializableMember>
            {
				{ "Id", new SerializableMember(this, "Id") }
            };
        }

        #endregion IJsonSerializableObject
    }
}
