namespace Dalvevio.Core.Compatibility.Threading {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Queues the actions posted from any thread; Update runs them, in the order posted, on the
    /// thread that calls it (the owner's main loop). An action posted while Update runs waits for
    /// the next Update.
    /// </summary>
    public sealed class ThreadSafeSynchronizationContext : ISynchronizationContext {
        private readonly object mSyncRoot = new object();
        private Queue<Action> mPosted = new Queue<Action>();

        public void Post(Action action) {
            if (action == null) throw new ArgumentNullException("action");
            lock (mSyncRoot) {
                mPosted.Enqueue(action);
            }
        }

        /// <summary>
        /// An action that throws ends this Update; the actions after it stay queued, ahead of those
        /// posted since.
        /// </summary>
        public void Update() {
            Queue<Action> due;
            lock (mSyncRoot) {
                due = mPosted;
                mPosted = new Queue<Action>();
            }
            try {
                while (due.Count > 0) {
                    due.Dequeue()();
                }
            } finally {
                if (due.Count > 0) {
                    lock (mSyncRoot) {
                        foreach (var action in mPosted) {
                            due.Enqueue(action);
                        }
                        mPosted = due;
                    }
                }
            }
        }
    }
}
