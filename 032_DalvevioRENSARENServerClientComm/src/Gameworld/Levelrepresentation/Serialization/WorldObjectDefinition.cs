/*
 * Serializable world object placement: a grid position, a unique ID, a starting item and a loot
 * table number.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    [ProtoContract]
    public class WorldObjectDefinition
    {
        [ProtoMember(1)] public SerializableIntVector2 Position;
        [ProtoMember(3)] public string UniqueId;
        [ProtoMember(5)] public StartItem Item;
        /// <summary>
        /// Starts at -1 and keeps that value when the data supplies nothing for tag 6.
        /// </summary>
        [ProtoMember(6)] public int LootTable = -1;
    }
}
