/*
 * Trigger event filter for status value changes that checks both which status value changed and
 * its new value against a configured condition. IsValid decides whether the event applies, and
 * FillParameters names the owning entity as source and the changed entity as target.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event
{
    public class ConditionalStatusValueChangedEventParameterContext : IEventParameterContext<StatusValueChangedEvent>
    {
        public StatusValueTriggerCondition StatusValueCondition { get; set; }

        [UsedImplicitly]
        public ConditionalStatusValueChangedEventParameterContext()
        {
        }

        public void FillParameters(EventTriggerParametersBuilder builder, StatusValueChangedEvent eventData, Entity owningEntity, IGameworldInstance gameworldInstance)
        {
            builder.WithSource(owningEntity);
            builder.WithTarget(eventData.Entity);
        }

        public bool IsValid(StatusValueChangedEvent eventData, EventTriggerComponent<StatusValueChangedEvent> triggerComponent)
        {
            // A missing condition, or a StatusValue of 0, counts as unconfigured and rejects every
            // event. Example: with StatusValue 5, an event for ID 7 fails at the next check.
            if(!(StatusValueCondition != null && StatusValueCondition.StatusValue != 0))
            {
                return false;
            }

            if (eventData.StatusValueModification.ID != StatusValueCondition.StatusValue)
            {
                return false;
            }

            // Value is cast to int before CompareWith, so the condition always compares against an
            // int.
            return StatusValueCondition.CompareWith((int) eventData.StatusValueModification.Value);
        }
    }
}
