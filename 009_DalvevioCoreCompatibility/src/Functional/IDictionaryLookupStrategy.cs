/*
 * Strategy for turning an input value into an output through a float-to-float table.
 */
namespace Dalvevio.Core.Compatibility.Functional {
    using System.Collections.Generic;

    public interface IDictionaryLookupStrategy {
        float GetValueFor(IDictionary<float, float> table, float inputValue);
    }
}
