/*
 * Serializable patrol point with an id, a grid position, activity groups, and their execution mode
 * and count. It has a back-reference to its patrol route that FullSerializer skips because the
 * reference is marked fsIgnore.
 */
using System.Collections.Generic;
using FullSerializer;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public interface IPatrolPointDefinition
    {
        string ID { get; }
        SerializableIntVector2 Position { get; }

        [fsIgnore]
        IPatrolRouteDefinition PatrolRouteDefinition { get; }
        List<TriggerActivityGroupDefinition> Activities { get; set; }
        GuardAndPatrolPointActivityExecutionMode ExecutionMode { get; set; }
        int ExecutionCount { get; set; }
    }
}
