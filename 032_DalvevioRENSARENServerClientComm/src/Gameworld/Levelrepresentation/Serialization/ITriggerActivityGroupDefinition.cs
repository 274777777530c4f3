/*
 * Group of activity references together with a flag for processing them in parallel.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    public interface ITriggerActivityGroupDefinition
    {
        bool ParallelProcessing { get; }

        ActivityRef[] TriggerActivities { get; } 
    }
}
