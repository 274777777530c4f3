/*
 * Public, disposable API for reporting game events. SendEvent takes a descriptor, a target and
 * optional parameters, and AugmentEntity attaches key-value data to a target. The string-typed
 * Send, SendForCharacter and SendForAccount overloads are obsolete.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System;
    using System.Collections.Generic;

    using Dalvevio.Core.Compatibility.Annotations.ReSharper;

    [PublicAPI]
    public interface IStatisticsSender : IDisposable
    {
        [Obsolete("Use SendEvent(IEventDescriptor,IEventTarget) method instead")]
        void Send([NotNull] string eventType);
        /// <summary>
        /// forceAugment defaults to false. In StatisticsSender these overloads set UseAugment only
        /// from this flag, while the dictionary overloads below always set it true.
        /// </summary>
        [Obsolete("Use SendEvent(IEventDescriptor,IEventTarget) method instead")]
        void SendForCharacter([NotNull] string characterId, [NotNull] string eventType, bool forceAugment = false);
        [Obsolete("Use SendEvent(IEventDescriptor,IEventTarget) method instead")]
        void SendForAccount([NotNull] string accountId, [NotNull] string eventType, bool forceAugment = false);

        [Obsolete("Use SendEvent(IEventDescriptor,IEventTarget,Dictionary<string, object>) method instead")]
        void Send([NotNull] string eventType, Dictionary<string, object> parameters);
        [Obsolete("Use SendEvent(IEventDescriptor,IEventTarget,Dictionary<string, object>) method instead")]
        void SendForCharacter([NotNull] string characterId, [NotNull] string eventType, Dictionary<string, object> parameters);
        [Obsolete("Use SendEvent(IEventDescriptor,IEventTarget,Dictionary<string, object>) method instead")]
        void SendForAccount([NotNull] string accountId, [NotNull] string eventType, Dictionary<string, object> parameters);

        void SendEvent(IEventDescriptor eventDescriptor, IEventTarget eventTarget, Dictionary<string, object> parameters = null);

        /// <summary>
        /// The key-value form is shorthand for the dictionary form with one entry, which is how
        /// StatisticsSender implements it.
        /// </summary>
        void AugmentEntity(IEventTarget eventTarget, string key, object value);
        void AugmentEntity(IEventTarget eventTarget, IDictionary<string, object> parameters);
    }
}
