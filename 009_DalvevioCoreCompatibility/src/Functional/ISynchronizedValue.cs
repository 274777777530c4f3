/*
 * Obsolete holder of a read-write Project value of type TKey.
 */
namespace Dalvevio.Core.Compatibility.Functional {
    using System;

    [Obsolete("Used by DevBoost only")]
    public interface ISynchronizedValue<TKey> {
        TKey Project { get; set; }
    }
}
