/*
 * A spawn manager for export. It holds its team, spawn priority and turn phase, a status-value
 * threshold check with its id, threshold and comparison, and death activities. It also has delay,
 * periodic, reactivation-suspend and parallel-visualization settings, and its spawn groups and
 * tags. Its id and suspended-start flag come from IIdentifieableTrigger.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface ISpawnManager : IIdentifieableTrigger {
        int Team { get; }
        int SpawnPriority { get; }
        SpawnPointTurnPhase TurnPhase { get; }
        bool OnlyWhenStatusValueReachesThreshold { get; }
        int StatusValueId { get; }
        int StatusValueThreshold { get; }
        IEnumerable<EditorTriggerActivity> DeathActivities { get; }
        StatusValueThresholdComparison StatusValueComparison { get; }
        int Delay { get; }
        bool Periodic { get; }
        bool SuspendOnReactivate { get; }
        bool ParallelVisualization { get; }

        IEnumerable<ISpawnGroup> GetSpawnGroups();
        /// <summary>
        /// Tags here are ints, while spawn groups carry their squad tags as strings.
        /// </summary>
        IEnumerable<int> Tags { get; }
    }
}
