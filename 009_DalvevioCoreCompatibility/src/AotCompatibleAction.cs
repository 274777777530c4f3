namespace Dalvevio.Core.Compatibility
{
    using System;
    using System.Collections.Generic;
    using Dalvevio.Core.Compatibility.Functional;

    /// <summary>
    /// Keeps its handlers in a list. Invoke calls the handlers subscribed at the time of the call,
    /// in the order they subscribed, so a handler may subscribe or unsubscribe while it runs. The
    /// same handler subscribed twice is called twice. Subscribing and invoking may happen on
    /// different threads.
    /// </summary>
    public class AotCompatibleAction : IAotCompatibleAction
    {
        private readonly AotCompatibleAction<object> mInner = new AotCompatibleAction<object>();

        public void Invoke()
        {
            mInner.Invoke(null);
        }

        public IDisposable Subscribe(Action handler)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            return mInner.Subscribe(_ => handler());
        }
    }

    /// <summary>
    /// The one-argument form of AotCompatibleAction, with the same rules.
    /// </summary>
    public class AotCompatibleAction<T> : IAotCompatibleAction<T>
    {
        private readonly object mSyncRoot = new object();
        private readonly List<Action<T>> mHandlers = new List<Action<T>>();

        public void Invoke(T argument)
        {
            Action<T>[] handlers;
            lock (mSyncRoot)
            {
                handlers = mHandlers.ToArray();
            }
            foreach (var handler in handlers)
            {
                handler(argument);
            }
        }

        public IDisposable Subscribe(Action<T> handler)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            lock (mSyncRoot)
            {
                mHandlers.Add(handler);
            }
            // Removes this one subscription, once; disposing again does nothing.
            var subscribed = true;
            return new AutoDisposable(() =>
            {
                lock (mSyncRoot)
                {
                    if (subscribed)
                    {
                        subscribed = false;
                        mHandlers.Remove(handler);
                    }
                }
            });
        }
    }
}
