/*
 * Serializable group of activity references, with a flag for processing them in parallel.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using FullSerializer;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization
{
    [ProtoContract]
    public class TriggerActivityGroupDefinition : ITriggerActivityGroupDefinition
    {
        [ProtoMember(1)] public bool ParallelProcessing { get; set; }
        /// <summary>
        /// Starts empty, so a group built without data runs no activities.
        /// </summary>
        [ProtoMember(2)] public ActivityRef[] TriggerActivities { get; set; } = new ActivityRef[0];
    }
}
