/*
 * Serializable state definition for a battle objective, holding a text id, a visibility flag, a
 * style path and the ids of the status values it tracks.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using ProtoBuf;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    [ProtoContract]
    public class BattleObjectiveStateDefinition : StateDefinition
    {
        [UsedImplicitly]
        public BattleObjectiveStateDefinition()
        {
        }

        [ProtoMember(1)]
        public string TextId { get; set; }

        /// <summary>
        /// IsRequired makes protobuf-net write this flag even when it is false, so a receiver gets
        /// the explicit value rather than an omitted default.
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public bool IsVisible { get; set; }

        /// <summary>
        /// Starts as an empty list, so a freshly constructed definition has no tracked status
        /// values but never a null list.
        /// </summary>
        [ProtoMember(3)]
        public List<int> StatusValueIds { get; set; } = new List<int>();

        [ProtoMember(4)]
        public string StylePath { get; set; }
    }
}
