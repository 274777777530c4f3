/*
 * Serializable placement of one interactive object: a template id, grid position, state component,
 * further instantiable components and an identifier string.
 */
#region

using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Serialization;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    [ProtoContract]
    public class InteractiveObjectDefinition {
        [ProtoMember(1)]
        public InteractiveObjectStateComponent InteractiveObjectStateComponent;

        [ProtoMember(2)]
        public int TemplateId;

        [ProtoMember(3)]
        public SerializableIntVector2 Position;

        /// <summary>
        /// Starts empty, so an object with no extra components in its data gives an empty list
        /// rather than null.
        /// </summary>
        [ProtoMember(4)]
        public List<IInstantiableComponent> AdditionalComponents = new List<IInstantiableComponent>();

        [ProtoMember(5)]
        public string UnqiueId;
    }
}
