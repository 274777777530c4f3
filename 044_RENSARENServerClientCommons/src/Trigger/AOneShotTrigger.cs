namespace RENSAREN.ServerClientCommons.Trigger
{
    using Interfaces.Trigger;
    using Interfaces.Trigger.Events;
    using Interfaces.Gameworld.VisualizationFeedback;

    /// <summary>
    /// Base class for all Architecture triggers that will trigger only once
    /// </summary>
    public abstract class AOneShotTrigger : ITrigger
    {
        /// <summary>
        /// The state how often this trigger can be consumed: zero, one or infinite times
        /// </summary>
        private TriggerState mTriggerState;

        /// <summary>
        /// The event that makes the trigger fire
        /// </summary>
        private ITriggerEvent mTriggerEvent;

        /// <summary>
        /// Gets the affected cores design specific
        /// </summary>
        /// <value>The affected cores</value>
        public abstract ITriggerScope Scope { get; }

        /// <summary>
        /// Gets or sets the state of the trigger
        /// </summary>
        /// <value>The state</value>
        public TriggerState TriggerState
        {
            get { return mTriggerState; }
            set { mTriggerState = value; }
        }

        /// <summary>
        /// Gets or sets the event that makes the trigger fire
        /// </summary>
        /// <value>Ther TriggerEvent</value>
        protected ITriggerEvent TriggerEvent
        {
            get { return mTriggerEvent; }
            set { mTriggerEvent = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AOneShotTrigger" /> class
        /// </summary>
        /// <param name="triggerEvent">The event that fires the trigger</param>
        protected AOneShotTrigger(ITriggerEvent triggerEvent)
        {
            TriggerEvent = triggerEvent;
        }

        /// <summary>
        /// Consumes the Archtecture trigger's effect
        /// </summary>
        /// <returns>The list of Effect Feedback</returns>
        public Timeslice Consume()
        {
            // Every consume starts from a fresh timeslice, so Execute's feedback is returned only
            // to this caller.
            var result = new Timeslice();
            // Execute runs before the state changes, so a subclass can still read the current
            // state while it executes.
            Execute(result);
            // The state is set to Spent whatever it was before, even if the trigger was never
            // activated; it is left unchanged if Execute throws.
            TriggerState = TriggerState.Spent;
            return result;
        }

        /// <summary>
        /// Executes the effect of the triggerEvent
        /// </summary>
        protected abstract void Execute(Timeslice result);

        /// <summary>
        /// Verify if the event matches the trigger's event
        /// </summary>
        /// <param name="event">The event to verify</param>
        public void CheckTriggerEvent(ITriggerEvent @event)
        {
            // Only an inactive trigger can be activated; an active or spent one ignores further
            // events, which keeps it firing once.
            if (TriggerState == TriggerState.Ready)
            {
                // Matching uses the event's Equals, so event types must override equality for
                // distinct but equal events to fire; a null stored event throws here.
                if (TriggerEvent.Equals(@event))
                    TriggerState = TriggerState.Active;
            }
        }
    }
}
