/*
 * Pairs an event type name with the parameter names an event of that type must carry; the
 * parameter builder throws when any of them is absent after augmentation.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System.Collections.Generic;

    using Dalvevio.Core.Compatibility.Annotations;

    [DataOnlyObject]
    public sealed class EventDescriptor : IEventDescriptor
    {
        public EventDescriptor(string eventType, params string[] requiredParameters)
        {
            EventType = eventType;
            RequiredParameters = requiredParameters;
        }

        public string EventType
        {
            get;
            private set;
        }

        public IEnumerable<string> RequiredParameters
        {
            get;
            private set;
        }
    }
}
