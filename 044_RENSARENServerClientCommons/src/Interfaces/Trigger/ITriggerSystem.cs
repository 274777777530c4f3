/*
 * Declares a trigger registry: triggers are added, updated with events, and activated ones
 * consumed per scope into a Timeslice. UpdateAndConsumeTriggers takes an event and a scope in one
 * call, and GetTriggers filters by trigger type.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Trigger
{
    /// <summary>
    /// Keeps track of triggers and consumes them.
    /// </summary>
    public interface ITriggerSystem
    {
        void AddTrigger(ITrigger trigger);

        void UpdateTrigger(ITriggerEvent triggerEvent);

        Timeslice ConsumeActivatedTriggers(ITriggerScope triggerScope);

        Timeslice UpdateAndConsumeTriggers(ITriggerEvent triggerEvent, ITriggerScope triggerScope);

        IEnumerable<T> GetTriggers<T>() where T : ITrigger;
    }
}
