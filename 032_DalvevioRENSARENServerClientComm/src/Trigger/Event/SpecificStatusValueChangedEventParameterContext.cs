/*
 * Status value trigger filter that accepts a change when its status value ID appears in a
 * configured list. Only the source is set, to the owning entity; no target is added.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using JetBrains.Annotations;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event
{
    public class SpecificStatusValueChangedEventParameterContext : IEventParameterContext<StatusValueChangedEvent>
    {
        /// <summary>
        /// Starts empty, and an empty list rejects every event. Example: with IDs [2, 4], a change
        /// of ID 4 is accepted and a change of ID 3 is rejected.
        /// </summary>
        public List<int> StatusValueIds { get; set; } = new List<int>();

        [UsedImplicitly]
        public SpecificStatusValueChangedEventParameterContext()
        {
        }

        public void FillParameters(EventTriggerParametersBuilder builder, StatusValueChangedEvent eventData, Entity owningEntity, IGameworldInstance gameworldInstance)
        {
            builder.WithSource(owningEntity);
        }

        public bool IsValid(StatusValueChangedEvent eventData, EventTriggerComponent<StatusValueChangedEvent> triggerComponent)
        {
            return StatusValueIds.Contains(eventData.StatusValueModification.ID);
        }
    }
}
