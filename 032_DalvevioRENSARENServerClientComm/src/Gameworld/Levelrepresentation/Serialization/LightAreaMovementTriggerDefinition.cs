/*
 * Movement trigger definition that also carries a light source entity; LightSource has no
 * ProtoMember, so protobuf-net does not write it.
 */
#region

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    public class LightAreaMovementTriggerDefinition : MovementTriggerDefinition {
        public Entity LightSource { get; set; }
    }
}
