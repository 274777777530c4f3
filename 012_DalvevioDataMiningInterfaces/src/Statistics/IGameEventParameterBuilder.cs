/*
 * Checks parameters against a descriptor's required names, and augments a parameter dictionary for
 * a given event target.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System.Collections.Generic;

    internal interface IGameEventParameterBuilder
    {
        void ThrowIfParametersMissing(IEventDescriptor descriptor, IDictionary<string, object> parameters);
        Dictionary<string, object> AugmentParameters(IEventTarget eventTarget, Dictionary<string, object> parameters);
    }
}
