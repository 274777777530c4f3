/*
 * Common base for trigger definitions: an id, a grid position, an orientation, and flags for
 * starting suspended, firing only once and suspending on reactivation.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public interface ITriggerDefinition
    {
        string Id { get; }
        bool SuspendedOnStart { get; }

        bool OneShotTrigger { get; }

        bool SuspendOnReactivate { get; }

        // Trigger position as index into a grid level
        SerializableIntVector2 Position { get; }
        SerializableVector3 Orientation { get; }
    }
}
