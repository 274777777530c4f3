/*
 * Turns a descriptor, a target and caller parameters into a GameEvent. Build first substitutes an
 * empty dictionary for null parameters. When UseAugment is set, it merges the stored augmentation
 * for the target with the caller's values. It then checks the descriptor's required names against
 * that final set, so a stored value can satisfy a requirement. Last, it stamps the server id and
 * the current UTC time from the time provider.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Dalvevio.Core.Compatibility;
    using Dalvevio.Core.Compatibility.Annotations;

    [DataOnlyObject]
    internal sealed class GameEventBuildOptions
    {
        public bool UseAugment
        {
            get;
            set;
        }

        public IEventDescriptor EventDescriptor
        {
            get;
            set;
        }

        public IEventTarget EventTarget
        {
            get;
            set;
        }
    }

    internal sealed class GameEventParameterBuilder : IGameEventParameterBuilder
    {
        private readonly IEventAugmentationDictionary mAugmentationDictionary;

        public GameEventParameterBuilder(IEventAugmentationDictionary augmentationDictionary)
        {
            mAugmentationDictionary = augmentationDictionary;
        }

        /// <summary>
        /// Lists every missing name before throwing, e.g. required {a, b, c} with only b present
        /// gives the message part "a|c".
        /// </summary>
        public void ThrowIfParametersMissing(IEventDescriptor descriptor, IDictionary<string, object> parameters)
        {
            // ContainsKey follows the dictionary's own comparer: case-insensitive after
            // augmentation, but whatever comparer the caller chose otherwise.
            var missingParameters = (from parameterName in descriptor.RequiredParameters
                                     where !parameters.ContainsKey(parameterName)
                                     select parameterName).ToList();

            if (missingParameters.Any())
            {
                var message = string.Format(
                    CultureInfo.InvariantCulture,
                    "Event of type {0} Requires parameters: {1}",
                    descriptor.EventType,
                    string.Join("|", missingParameters.ToArray()));
                throw new global::System.ArgumentException(message);
            }
        }

        /// <summary>
        /// Get returns a fresh copy, so caller values written into it win for this event only, e.g.
        /// stored level=3 and passed level=5 yield level=5 while the store keeps 3.
        /// </summary>
        public Dictionary<string, object> AugmentParameters(IEventTarget eventTarget, Dictionary<string, object> parameters)
        {
            var augmentation = mAugmentationDictionary.Get(eventTarget);
            foreach (var kvp in parameters)
            {
                augmentation[kvp.Key] = kvp.Value;
            }

            return augmentation;
        }
    }

    internal sealed class GameEventBuilder : IGameEventBuilder
    {
        internal readonly string ServerId;
        internal readonly ITimeProvider TimeProvider;
        private readonly IGameEventParameterBuilder mParameterBuilder;

        public GameEventBuilder(IGameEventParameterBuilder parameterBuilder, string serverId, ITimeProvider timeProvider)
        {
            mParameterBuilder = parameterBuilder;
            ServerId = serverId;
            TimeProvider = timeProvider;
        }

        /// <summary>
        /// Builds an instance of GameEvent.
        /// </summary>
        /// <param name="options">Options on how to build game event</param>
        /// <param name="parameters">Parameters to use when building event</param>
        /// <returns>Built game event.</returns>
        public GameEvent Build(GameEventBuildOptions options, Dictionary<string, object> parameters = null)
        {
            if (parameters == null)
            {
                parameters = new Dictionary<string, object>();
            }

            // Without augmentation, the caller's dictionary object itself becomes the event's
            // Parameters, so later changes to it show up in the queued event.
            var parametersWithAugmentations = options.UseAugment
                ? mParameterBuilder.AugmentParameters(options.EventTarget, parameters)
                : parameters;

            mParameterBuilder.ThrowIfParametersMissing(options.EventDescriptor, parametersWithAugmentations);

            // The GameEvent constructor sets AccountId or CharacterId from the target's entity
            // type and throws if the descriptor or target is null.
            var gameEvent = new GameEvent(options.EventDescriptor, options.EventTarget, parametersWithAugmentations)
            {
                ServerId = ServerId,
                Timestamp = TimeProvider.UtcNow,
            };

            return gameEvent;
        }
    }
}
