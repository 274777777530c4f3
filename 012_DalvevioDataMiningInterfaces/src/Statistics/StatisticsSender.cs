/*
 * Turns send calls into game events and hands each one to a batch sender. Every send method checks
 * its arguments, fills GameEventBuildOptions with a target, a descriptor and an augment flag, and
 * asks the GameEventBuilder for a GameEvent. It then passes the event to BatchEventSender.Send.
 * AugmentEntity stores key-value data per target in an augmentation dictionary, and the public
 * constructor gives that same dictionary to the parameter builder. Dispose disposes only the batch
 * sender.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using Dalvevio.Core.Compatibility;

    public sealed class StatisticsSender : IStatisticsSender
    {
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "TimeAdapter will be disposed at Throttle dispose call")]
        public StatisticsSender(IStatisticSenderEnvironment environment)
        {
            if (environment == null)
            {
                // ReSharper disable once NotResolvedInText
                throw new ArgumentNullException("environment");
            }

            if (environment.Logger == null)
            {
                // This overload takes the parameter name first and the message second, so
                // ParamName is Logger.
                throw new ArgumentNullException("Logger", "Logger is null. Use null implementation!");
            }

            if (environment.StatisticsSenderConfiguration == null)
            {
                // The one-string overload treats its text as the parameter name, so this whole
                // sentence becomes ParamName and the message is the default one.
                throw new ArgumentNullException("StatisticsSenderConfiguration is null!");
            }

            // ServerId is read once and handed only to the GameEventBuilder below; it is not
            // stored on this object.
            var serverId = environment.StatisticsSenderConfiguration.ServerId;

            BatchEventSender = new BatchEventSender(environment);
            // Must exist before the builder line, because the parameter builder receives this same
            // instance, so data added through AugmentEntity is visible when events are built.
            AugmentationDictionary = new EventAugmentationDictionary();
            TimeProvider = new Dalvevio.Core.Compatibility.TimeProvider();
            GameEventBuilder = new GameEventBuilder(new GameEventParameterBuilder(AugmentationDictionary), serverId, TimeProvider);
        }

        /// <summary>
        /// Stores the four collaborators as given, without the public constructor's null checks; a
        /// null one fails only when a member that uses it runs.
        /// </summary>
        internal StatisticsSender(IEventAugmentationDictionary augmentationDictionary, ITimeProvider timeProvider, IBatchEventSender batchEventSender, IGameEventBuilder gameEventBuilder)
        {
            AugmentationDictionary = augmentationDictionary;
            TimeProvider = timeProvider;
            BatchEventSender = batchEventSender;
            GameEventBuilder = gameEventBuilder;
        }

        internal readonly IEventAugmentationDictionary AugmentationDictionary;
        internal readonly ITimeProvider TimeProvider;
        internal readonly IBatchEventSender BatchEventSender;
        internal readonly IGameEventBuilder GameEventBuilder;

        /// <summary>
        /// Only the batch sender is disposed; the augmentation dictionary, time provider and event
        /// builder are left as they are.
        /// </summary>
        public void Dispose()
        {
            BatchEventSender.Dispose();
        }

        [Obsolete("Use SendEvent(IEventDescriptor,IEventTarget) method instead")]
        public void Send(string eventType)
        {
            // eventType must be non-null and non-empty, checked before any options are built.
            Throw.CheckArgument(!string.IsNullOrEmpty(eventType), "eventType");

            // Global target with UseAugment false, the same as in the parameter overload of Send.
            var options = new GameEventBuildOptions
                {
                    EventTarget = EventTarget.Global(),
                    EventDescriptor = new EventDescriptor(eventType),
                    UseAugment = false
                };

            // No parameters argument is passed, so Build receives its default of null.
            var gameEvent = GameEventBuilder.Build(options);

            BatchEventSender.Send(gameEvent);
        }

        [Obsolete("Use SendEvent(IEventDescriptor,IEventTarget) method instead")]
        public void SendForCharacter(string characterId, string eventType, bool forceAugment = false)
        {
            Throw.CheckArgument(!string.IsNullOrEmpty(characterId), "characterId");
            Throw.CheckArgument(!string.IsNullOrEmpty(eventType), "eventType");

            // UseAugment follows forceAugment, which defaults to false, so it is true only when
            // the caller passes true; SendForAccount below does the same.
            var options = new GameEventBuildOptions
                {
                    EventTarget = EventTarget.Character(characterId),
                    EventDescriptor = new EventDescriptor(eventType),
                    UseAugment = forceAugment
                };

            var gameEvent = GameEventBuilder.Build(options);

            BatchEventSender.Send(gameEvent);
        }

        [Obsolete("Use SendEvent(IEventDescriptor,IEventTarget) method instead")]
        public void SendForAccount(string accountId, string eventType, bool forceAugment = false)
        {
            Throw.CheckArgument(!string.IsNullOrEmpty(accountId), "accountId");
            Throw.CheckArgument(!string.IsNullOrEmpty(eventType), "eventType");

            var options = new GameEventBuildOptions
                {
                    EventTarget = EventTarget.Account(accountId),
                    EventDescriptor = new EventDescriptor(eventType),
                    UseAugment = forceAugment
                };

            var gameEvent = GameEventBuilder.Build(options);

            BatchEventSender.Send(gameEvent);
        }

        [Obsolete("Use SendEvent(IEventDescriptor,IEventTarget,Dictionary<string, object>) method instead")]
        public void Send(string eventType, Dictionary<string, object> parameters)
        {
            Throw.CheckArgument(!string.IsNullOrEmpty(eventType), "eventType");

            var options = new GameEventBuildOptions
                {
                    EventTarget = EventTarget.Global(),
                    EventDescriptor = new EventDescriptor(eventType),
                    UseAugment = false
                };

            var gameEvent = GameEventBuilder.Build(options, parameters);

            BatchEventSender.Send(gameEvent);
        }

        [Obsolete("Use SendEvent(IEventDescriptor,IEventTarget,Dictionary<string, object>) method instead")]
        public void SendForCharacter(string characterId, string eventType, Dictionary<string, object> parameters)
        {
            Throw.CheckArgument(!string.IsNullOrEmpty(characterId), "characterId");
            Throw.CheckArgument(!string.IsNullOrEmpty(eventType), "eventType");

            // Unlike the forceAugment overload, this one always sets UseAugment true; the account
            // overload below matches it.
            var options = new GameEventBuildOptions
                {
                    EventTarget = EventTarget.Character(characterId),
                    EventDescriptor = new EventDescriptor(eventType),
                    UseAugment = true
                };

            var gameEvent = GameEventBuilder.Build(options, parameters);

            BatchEventSender.Send(gameEvent);
        }

        [Obsolete("Use SendEvent(IEventDescriptor,IEventTarget,Dictionary<string, object>) method instead")]
        public void SendForAccount(string accountId, string eventType, Dictionary<string, object> parameters)
        {
            Throw.CheckArgument(!string.IsNullOrEmpty(accountId), "accountId");
            Throw.CheckArgument(!string.IsNullOrEmpty(eventType), "eventType");

            var options = new GameEventBuildOptions
                {
                    EventTarget = EventTarget.Account(accountId),
                    EventDescriptor = new EventDescriptor(eventType),
                    UseAugment = true
                };

            var gameEvent = GameEventBuilder.Build(options, parameters);

            BatchEventSender.Send(gameEvent);
        }

        public void SendEvent(IEventDescriptor eventDescriptor, IEventTarget eventTarget, Dictionary<string, object> parameters = null)
        {
            // Descriptor and target are null-checked, but the descriptor's EventType and
            // RequiredParameters are not inspected here, and parameters may stay null. UseAugment
            // is always true on this path.
            Throw.CheckArgument(eventDescriptor != null, "eventDescriptor");
            Throw.CheckArgument(eventTarget != null, "eventTarget");

            var options = new GameEventBuildOptions
                {
                    EventDescriptor = eventDescriptor,
                    EventTarget = eventTarget,
                    UseAugment = true
                };

            var gameEvent = GameEventBuilder.Build(options, parameters);

            BatchEventSender.Send(gameEvent);
        }

        public void AugmentEntity(IEventTarget eventTarget, string key, object value)
        {
            // Wraps the single pair in a new one-entry dictionary and adds it for the target
            // without null checks; for example, key level with value 5 becomes {level: 5}.
            AugmentationDictionary.Add(eventTarget, new Dictionary<string, object>() { { key, value } });
        }

        public void AugmentEntity(IEventTarget eventTarget, IDictionary<string, object> parameters)
        {
            // Any IDictionary<string, object> is also an IEnumerable of key-value pairs, so it is
            // passed to Add unchanged.
            AugmentationDictionary.Add(eventTarget, parameters);
        }

        /// <summary>
        /// Internal lookup of a target's stored data, delegating straight to the augmentation
        /// dictionary's Get.
        /// </summary>
        internal Dictionary<string, object> GetAugmentationData(IEventTarget eventTarget)
        {
            return AugmentationDictionary.Get(eventTarget);
        }
    }
}
