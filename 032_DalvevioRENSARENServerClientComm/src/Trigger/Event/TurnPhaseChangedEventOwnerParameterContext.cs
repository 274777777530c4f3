/*
 * Turn phase trigger filter that passes a phase change when the new and old phases appear in
 * optional allow lists; the owning entity becomes source.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event
{
    public class TurnPhaseChangedEventOwnerParameterContext : IEventParameterContext<TurnPhaseChangedEvent>
    {
        public List<TurnPhase> NewTurnPhases { get; set; }

        public List<TurnPhase> OldTurnPhases { get; set; }

        [UsedImplicitly]
        public TurnPhaseChangedEventOwnerParameterContext()
        {
        }

        public void FillParameters(EventTriggerParametersBuilder builder, TurnPhaseChangedEvent eventData, Entity owningEntity, IGameworldInstance gameworldInstance)
        {
            builder.WithSource(owningEntity);
        }

        public bool IsValid(TurnPhaseChangedEvent eventData, EventTriggerComponent<TurnPhaseChangedEvent> triggerComponent)
        {
            var valid = true;
            // A null list places no restriction on that side, while an empty list rejects every
            // change.
            if (NewTurnPhases != null)
            {
                // When both lists are set, both must match. Example: NewTurnPhases holding one
                // phase and OldTurnPhases null accepts any change into that phase, whatever the
                // old phase was.
                valid = valid && NewTurnPhases.Contains(eventData.NewPhase);
            }

            if (OldTurnPhases != null)
            {
                valid = valid && OldTurnPhases.Contains(eventData.OldPhase);
            }
            return valid;
        }
    }
}
