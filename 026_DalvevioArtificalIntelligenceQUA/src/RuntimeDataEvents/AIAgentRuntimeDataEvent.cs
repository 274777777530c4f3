/*
 * Describes a runtime data event as an event type plus a hint. A bare event type converts
 * implicitly into an event that carries no hint.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents
{
    public class AIAgentRuntimeDataEvent
    {
        public AIAgentRuntimeDataEventType EventType { get; set; }
        public AIAgentRuntimeDataHint DataHint { get; set; }

        [UsedImplicitly]
        public AIAgentRuntimeDataEvent()
        {
        }

        /// <summary>
        /// Lets an AIAgentRuntimeDataEventType be passed wherever an event is expected. DataHint
        /// keeps its default, and the WithHint extension is the way to set one.
        /// </summary>
        public static implicit operator AIAgentRuntimeDataEvent(AIAgentRuntimeDataEventType agentRuntimeDataEventType)
        {
            return new AIAgentRuntimeDataEvent {EventType = agentRuntimeDataEventType};
        }

        public override string ToString()
        {
            return $"{nameof(AIAgentRuntimeDataEvent)}(type: {EventType}, hint: {DataHint})";
        }
    }
}
