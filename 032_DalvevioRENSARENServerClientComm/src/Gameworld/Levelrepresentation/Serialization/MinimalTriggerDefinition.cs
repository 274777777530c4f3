/*
 * Plain ITriggerDefinition with no serialization attributes; its constructor gives every member a
 * neutral value: empty id, false flags, zero position and zero orientation.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

#region

#endregion

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization {
    public class MinimalTriggerDefinition : ITriggerDefinition {
        public MinimalTriggerDefinition() {
            Id                  = string.Empty;
            SuspendedOnStart    = false;
            OneShotTrigger      = false;
            SuspendOnReactivate = false;
            // IntVector2D.Zero is turned into a SerializableIntVector2 through the conversion that
            // type provides.
            Position            = (SerializableIntVector2) IntVector2D.Zero;
            Orientation         = new SerializableVector3(0, 0, 0);
        }

        public string                    Id                  { get; set; }
        public bool                      SuspendedOnStart    { get; set; }
        public bool                      OneShotTrigger      { get; set; }
        public bool                      SuspendOnReactivate { get; set; }
        public SerializableIntVector2    Position            { get; set; }
        public SerializableVector3    Orientation         { get; set; }
    }
}
