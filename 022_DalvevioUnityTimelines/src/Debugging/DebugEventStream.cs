/*
 * Editor-only log of timeline debug events: Add queues an event and immediately notifies OnEvent
 * subscribers, while Get drains the queue in arrival order.
 */
using Dalvevio.Unity.Timelines.Interfaces.Debugging;
using System;
using System.Collections.Generic;

namespace Dalvevio.Unity.Timelines.Debugging {
    public class DebugEventStream: IDebugEventStream {
        public void Add(IDebugEvent e) {
            mStream.Enqueue(e);
            if(mOnEvent != null) {
                mOnEvent(e);
            }
        }

        /// <summary>
        /// Queue.Dequeue throws when the queue is empty, so check EventCount first.
        /// </summary>
        public IDebugEvent Get() {
            return mStream.Dequeue();
        }

        public int EventCount {
            get {
                return mStream.Count;
            }
        }

        /// <summary>
        /// Subscribers are notified on Add, independent of whether Get ever reads the event.
        /// </summary>
        public event Action<IDebugEvent> OnEvent {
            add => mOnEvent += value;
            remove => mOnEvent -= value;
        }

        private readonly Queue<IDebugEvent> mStream = new Queue<IDebugEvent>();
        private Action<IDebugEvent> mOnEvent;
    }
}
