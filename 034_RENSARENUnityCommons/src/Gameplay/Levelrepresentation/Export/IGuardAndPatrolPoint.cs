/*
 * Guard and patrol point data for export: id, grid position and view direction, a maximum
 * distance, activity groups, an execution count with its count mode, an activity execution mode,
 * and the maximum deviation allowed from the view direction.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface IGuardAndPatrolPoint {
        string ID { get; }
        IntVector2D Position { get; }

        IntVector2D ViewDirection { get; }

        float MaximumDistance { get; }

        List<TriggerActivityGroup> ActivityGroups { get; }

        /// <summary>
        /// Read together with ExecutionCountMode.
        /// </summary>
        int ExecutionCount { get; }

        GuardAndPatrolPointExecutionCountMode ExecutionCountMode { get; }

        GuardAndPatrolPointActivityExecutionMode ExecutionMode { get; }

        float MaximumViewDirectionDeviation { get; }
    }
}
