/*
 * Trigger definition for a spawn manager. It holds a team, turn phase, status-value threshold,
 * delay, int tags, its spawn groups, activities run on death, and a flag for parallel
 * visualization.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public interface ISpawnmanagerDefinition : ITriggerDefinition
    {
        int ID { get; }

        int Team { get; }

        TurnPhase TurnPhase { get; }

        StatusValueThreshold StatusValueThreshold { get; }

        IEnumerable<ISpawngroupDefinition> Spawns { get; }

        IEnumerable<ActivityRef> DeathActivities { get; }

        int Delay { get; }

        int[] Tags { get; }
        
        bool ParallelVisualization { get; }
    }
}
