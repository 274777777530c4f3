/*
 * Trigger filter for state changes on scout state components. It passes only when the changed
 * component is a ScoutStateComponent and the new state's Id equals State. The owning entity
 * becomes source and the changed entity target.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event
{
    public class ScoutStateChangedEventParameterContext : IEventParameterContext<StateChangeEvent>
    {
        /// <summary>
        /// Compared against NewState.Id; if left unset it stays 0, so only state Id 0 matches.
        /// </summary>
        public int State { get; set; }

        [UsedImplicitly]
        public ScoutStateChangedEventParameterContext()
        {
        }

        public void FillParameters(EventTriggerParametersBuilder builder, StateChangeEvent eventData, Entity owningEntity, IGameworldInstance gameworldInstance)
        {
            builder.WithSource(owningEntity);
            builder.WithTarget(eventData.Entity);
        }

        public bool IsValid(StateChangeEvent eventData, EventTriggerComponent<StateChangeEvent> triggerComponent)
        {
            // The component type check runs first, so state changes on any other component fail
            // whatever their Id.
            return eventData.Component is ScoutStateComponent && eventData.NewState.Id == State;
        }
    }
}
