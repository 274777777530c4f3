/*
 * Status value trigger filter that passes only changes of one configured status value ID, naming
 * the owning entity as source and the changed entity as target. IsValid is virtual so that
 * subclasses can add conditions on top of the ID match.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event
{
    public class StatusValueChangedEventParameterContext : IEventParameterContext<StatusValueChangedEvent>
    {
        public int StatusValueID { get; set; }

        [UsedImplicitly]
        public StatusValueChangedEventParameterContext()
        {}

        public void FillParameters(EventTriggerParametersBuilder builder, StatusValueChangedEvent eventData, Entity owningEntity, IGameworldInstance gameworldInstance)
        {
            builder.WithSource(owningEntity);
            builder.WithTarget(eventData.Entity);
        }

        public virtual bool IsValid(StatusValueChangedEvent eventData, EventTriggerComponent<StatusValueChangedEvent> triggerComponent)
        {
            // An ID of 0 means unconfigured and rejects every event. Otherwise the IDs must match
            // exactly: StatusValueID 3 accepts only modifications with ID 3.
            return StatusValueID != 0 && eventData.StatusValueModification.ID == StatusValueID;
        }
    }
}
