using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;

namespace RENSAREN.ServerClientCommons.Interfaces.Trigger
{
    /// <summary>
    /// Represents a trigger in the game. A trigger is an event that can be caused by players or automatically. When
    /// activated, the engine dequeues the trigger and performs the actions described in its visualization feedback.
    /// </summary>
    public interface ITrigger
    {
        /// <summary>
        /// State of the trigger.
        /// </summary>
        TriggerState TriggerState { get; set; }

        /// <summary>
        /// Gets the trigger scope, which identifies which group of triggers this trigger indentifies with.
        /// <p>The scope is usually held against an account or session identifier.</p>
        /// </summary>
        ITriggerScope Scope { get; }

        /// <summary>
        /// Consumes the trigger and retrieves the visual feedback
        /// </summary>
        /// <returns></returns>
        Timeslice Consume();

        /// <summary>
        /// Checks whether the trigger event contains the right information which is needed to fire that trigger.
        /// </summary>
        /// <param name="event">Trigger event.</param>
        void CheckTriggerEvent(ITriggerEvent @event);
    }
}
