/*
 * Keeps an agent's log of runtime data events and lets callers query it by event type.
 * RuntimeEvents is included in savegames but ignored by FullSerializer. Events are appended in
 * arrival order, and GetEvents returns matches in that same order.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Components
{
    [SavegameRuntimeAddedComponent]
    public class AIAgentRuntimeEventDataComponent : IComponent
    {
        [IncludeInSavegame, fsIgnore]
        public List<AIAgentRuntimeDataEvent> RuntimeEvents { get; set; } = new List<AIAgentRuntimeDataEvent>();

        /// <summary>
        ///     Default constructor.
        /// </summary>
        [UsedImplicitly]
        public AIAgentRuntimeEventDataComponent()
        {
        }

        /// <summary>
        /// Events whose type is EMPTY are dropped, so the log never holds them.
        /// </summary>
        public void AddRuntimeDataEvent(AIAgentRuntimeDataEvent dataEvent)
        {
            if (dataEvent.EventType != AIAgentRuntimeDataEventType.EMPTY)
            {
                RuntimeEvents.Add(dataEvent);
            }
        }

        public List<AIAgentRuntimeDataEvent> GetEvents(params AIAgentRuntimeDataEventType[] dataEventTypes)
        {
            // GetEvents(REPORTED, ALARMED) returns every event of either type in insertion order,
            // as a new list. Called with no arguments, it returns an empty list.
            List<AIAgentRuntimeDataEventType> eventTypes = dataEventTypes.ToList();
            return RuntimeEvents.Where(a => eventTypes.Contains(a.EventType)).ToList();
        }
    }
}
