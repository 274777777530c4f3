/*
 * Holds the synchronization context that its completion sources read, substituting
 * TransientSynchronizationContext.Instance when given null.
 */
using Dalvevio.Core.Compatibility.Threading;

namespace Dalvevio.Core.Compatibility.NewPromises
{
    public sealed class PromiseFactory
    {
        public PromiseFactory(ISynchronizationContext synchronizationContext)
        {
            SynchronizationContext = synchronizationContext ?? TransientSynchronizationContext.Instance;
        }

        public PromiseCompletionSource CreateSource()
        {
            return new PromiseCompletionSource(this);
        }

        public PromiseCompletionSource<T> CreateSource<T>()
        {
            return new PromiseCompletionSource<T>(this);
        }

        /// <summary>
        /// Process-wide default used by sources built without an explicit factory; the non-generic
        /// source copies the context at construction, so replacing Current affects only sources
        /// created afterwards.
        /// </summary>
        private static PromiseFactory sCurrentFactory = new PromiseFactory(TransientSynchronizationContext.Instance);

        public static PromiseFactory Current
        {
            get { return sCurrentFactory; }
            set { sCurrentFactory = value; }
        }

        public ISynchronizationContext SynchronizationContext { get; private set; }
    }
}
