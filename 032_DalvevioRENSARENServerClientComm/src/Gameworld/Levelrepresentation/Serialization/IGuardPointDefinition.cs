/*
 * Serializable guard point with an id, a grid position, a view direction, activity groups, and the
 * mode and count of their execution. The back-reference to its area of interest is marked
 * fsIgnore, so FullSerializer skips it.
 */
using System.Collections.Generic;
using FullSerializer;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public interface IGuardPointDefinition
    {
        string ID { get; }

        SerializableIntVector2 Position { get; }

        SerializableIntVector2 ViewDirection { get; }

        [fsIgnore]
        IAreaOfInterestDefinition AreaOfInterestDefinition { get; }

        List<TriggerActivityGroupDefinition> Activities { get; set; }

        GuardAndPatrolPointActivityExecutionMode ExecutionMode { get; set; }
        int ExecutionCount { get; set; }
    }
}
