/*
 * State definition carrying a description string and a list of modification text components,
 * serialized with protobuf-net as fields 1 and 2 of this subtype's own message.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using ProtoBuf;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions
{
    [ProtoContract]
    public class DescriptiveStateDefinition : StateDefinition
    {
        [UsedImplicitly]
        public DescriptiveStateDefinition()
        {
        }

        [ProtoMember(1)]
        public string Description { get; set; }

        /// <summary>
        /// Initialised empty so a definition deserialized without this field still has a usable
        /// list.
        /// </summary>
        [ProtoMember(2)]
        public List<ModificationTextComponent> ModificationTextComponents { get; set; } = new List<ModificationTextComponent>();
    }
}
