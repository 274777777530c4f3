/*
 * Adds WithHint to event types. It builds an event carrying both the type and the given hint,
 * where the implicit conversion would leave the hint unset.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents
{
    public static class Extension
    {
        public static AIAgentRuntimeDataEvent WithHint(this AIAgentRuntimeDataEventType self, AIAgentRuntimeDataHint dataHint)
        {
            return new AIAgentRuntimeDataEvent {EventType = self, DataHint = dataHint};
        }
    }
}
