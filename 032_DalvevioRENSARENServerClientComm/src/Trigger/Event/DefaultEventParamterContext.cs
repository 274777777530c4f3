/*
 * Generic fallback parameter context for any IEvent type. IsValid accepts every event, and
 * FillParameters sets only the owning entity as source, leaving the target unset.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event
{
    public class DefaultEventParamterContext<T> : IEventParameterContext<T> where T : IEvent
    {
        public void FillParameters(EventTriggerParametersBuilder builder, T eventData, Entity owningEntity, IGameworldInstance gameworldInstance)
        {
            builder.WithSource(owningEntity);
        }

        public bool IsValid(T eventData, EventTriggerComponent<T> triggerComponent)
        {
            return true;
        }
    }
}
