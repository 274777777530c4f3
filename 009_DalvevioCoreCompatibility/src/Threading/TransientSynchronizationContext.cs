namespace Dalvevio.Core.Compatibility.Threading {
    using System;

    /// <summary>
    /// Runs every posted action at once, on the thread that posts it; nothing is kept for Update.
    /// This suits programs without a main loop (servers, tools, tests). Under the engine it would
    /// run callbacks on worker threads, so it is not to be used there.
    /// </summary>
    public sealed class TransientSynchronizationContext : ISynchronizationContext {
        private static readonly TransientSynchronizationContext sInstance = new TransientSynchronizationContext();

        private TransientSynchronizationContext() {
        }

        public static TransientSynchronizationContext Instance {
            get { return sInstance; }
        }

        public void Post(Action action) {
            if (action == null) throw new ArgumentNullException("action");
            action();
        }

        /// <summary>
        /// Nothing is ever queued, so there is nothing to run.
        /// </summary>
        public void Update() {
        }
    }
}
