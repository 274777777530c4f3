/*
 * Describes an event by its type string and its required parameter names.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System.Collections.Generic;

    public interface IEventDescriptor
    {
        string EventType { get;  }
        IEnumerable<string> RequiredParameters { get; }
    }
}
