namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System;
    using System.Collections.Generic;

    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    /// <summary>
    /// Represents a datamining event.
    /// </summary>
    public sealed class GameEvent
    {
        /// <summary>
        /// Constructor.
        /// All properties are initialized to null, except <see cref="Parameters"/> which is initialized to an
        /// empty dictionary.
        /// </summary>
        public GameEvent()
        {
            // Parameters is never left null by the parameterless and type-only constructors.
            Parameters = new Dictionary<string, object>();
        }

        /// <summary>
        /// Constructor.
        /// All properties, except <see cref="EventType"/> are initialized to null, except <see cref="Parameters"/> which is initialized to an
        /// empty dictionary.
        /// </summary>
        /// <param name="eventType">The event type.</param>
        public GameEvent(string eventType)
        {
            EventType = eventType;
            Parameters = new Dictionary<string, object>();
        }

        /// <summary>
        /// Constructor.
        /// All properties, except <see cref="EventType"/> and <see cref="Parameters"/> are initialized to null.
        /// </summary>
        /// <param name="eventType">The event type.</param>
        /// <param name="parameters">The parameters associated with the event.</param>
        public GameEvent(string eventType, [NotNull] Dictionary<string, object> parameters)
        {
            // Null is rejected because Parameters is read later by duplicate checks and logging.
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            EventType = eventType;
            // The given dictionary is stored as it is, not copied, so later changes to it show up
            // in the event.
            Parameters = parameters;
        }

        /// <summary>
        /// Constructs game event from event descriptor, event targets and parameters.
        /// </summary>
        /// <param name="eventDescriptor">Event descriptor that defines event type.</param>
        /// <param name="eventTarget">Event target that defines account and character id.</param>
        /// <param name="parameters">Parameters that will be added to event.</param>
        public GameEvent([NotNull] IEventDescriptor eventDescriptor, [NotNull] IEventTarget eventTarget, [NotNull] Dictionary<string, object> parameters)
        {
            if (eventDescriptor == null)
            {
                throw new ArgumentNullException("eventDescriptor");
            }

            if (eventTarget == null)
            {
                throw new ArgumentNullException("eventTarget");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            
            EventType = eventDescriptor.EventType;
            // Only one of AccountId and CharacterId is set, chosen by the target's entity type;
            // the other stays null.
            AccountId = eventTarget.EntityType == DataMiningEntityType.Account ? eventTarget.EntityId : null;
            CharacterId = eventTarget.EntityType == DataMiningEntityType.Character ? eventTarget.EntityId : null;
            // ServerId and Timestamp are not set here; GameEventBuilder fills them after
            // construction.
            Parameters = parameters;
        }

        /// <summary>
        /// Gets or sets the name of the event.
        /// When building event this property is set via event descriptor.
        /// </summary>
        public string EventType { get; set; }

        /// <summary>
        /// Gets or sets the time when the event was generated.
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the id of the account associated with the event.
        /// May be null if not applicable.
        /// </summary>
        public string AccountId { get; set; }

        /// <summary>
        /// Gets or sets the id of the character associated with the event.
        /// May be null if not applicable.
        /// </summary>
        public string CharacterId { get; set; }

        /// <summary>
        /// Gets or sets the id of the server.
        /// May be null if not applicable.
        /// </summary>
        public string ServerId { get; set; }

        /// <summary>
        /// Gets a dictionary that describes additional event parameters.
        /// May be empty but not null, except in <see cref="NullBatchEventSender"/>.
        /// </summary>
        public Dictionary<string, object> Parameters { get; private set; }
    }
}
