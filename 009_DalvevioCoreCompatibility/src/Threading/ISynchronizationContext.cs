/*
 * Takes non-null actions through Post, plus an Update call that drives the context.
 */
namespace Dalvevio.Core.Compatibility.Threading {
    using System;
    using Annotations.ReSharper;

    public interface ISynchronizationContext {
        void Post([NotNull] Action action);
        void Update();
    }
}
