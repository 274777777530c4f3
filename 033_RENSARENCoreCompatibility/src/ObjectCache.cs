/*
 * Pools reusable objects in a FIFO queue. Get hands back a queued object, or builds one with the
 * creator when the queue is empty. Put runs the resetter before queuing, so a pooled object is
 * already reset when Get returns it.
 */
namespace RENSAREN.Core.Compatibility
{
    using System;
    using System.Collections.Generic;

    public class ObjectCache<T>
    {
        private readonly Func<T> mCreator;
        private readonly Action<T> mResetter;
        private readonly Queue<T> mEntries = new Queue<T>();

        public ObjectCache(Func<T> creator, Action<T> resetter)
        {
            mCreator = creator;
            mResetter = resetter;
        }

        public T Get()
        {
            if (mEntries.Count > 0) return mEntries.Dequeue();
            return mCreator();
        }

        public void Put(T value)
        {
            mResetter(value);
            mEntries.Enqueue(value);
        }
    }
}
