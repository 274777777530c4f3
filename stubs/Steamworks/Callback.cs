// Stand-in for Steamworks.NET's Callback<T>: a registration for one kind of callback struct. The
// stand-in queues a callback when it answers a call, and SteamAPI.RunCallbacks() hands the queued
// ones to every registration of their type, on the caller's thread.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public sealed class Callback<T> : IDisposable
    {
        public delegate void DispatchDelegate(T param);

        private readonly DispatchDelegate mFunc;

        private Callback(DispatchDelegate func)
        {
            mFunc = func;
        }

        public static Callback<T> Create(DispatchDelegate func)
        {
            if (func == null) throw new ArgumentNullException("func");
            var callback = new Callback<T>(func);
            SteamCallbacks.Register(typeof(T), callback, value => callback.mFunc((T)value));
            return callback;
        }

        public void Unregister()
        {
            SteamCallbacks.Unregister(typeof(T), this);
        }

        public void Dispose()
        {
            Unregister();
        }
    }

    internal static class SteamCallbacks
    {
        private static readonly object sLock = new object();
        private static readonly List<KeyValuePair<Type, KeyValuePair<object, Action<object>>>> sRegistrations = new List<KeyValuePair<Type, KeyValuePair<object, Action<object>>>>();
        private static readonly Queue<object> sPending = new Queue<object>();

        public static void Register(Type type, object owner, Action<object> dispatch)
        {
            lock (sLock) sRegistrations.Add(new KeyValuePair<Type, KeyValuePair<object, Action<object>>>(type, new KeyValuePair<object, Action<object>>(owner, dispatch)));
        }

        public static void Unregister(Type type, object owner)
        {
            lock (sLock) sRegistrations.RemoveAll(r => r.Key == type && ReferenceEquals(r.Value.Key, owner));
        }

        public static void Post(object callback)
        {
            lock (sLock) sPending.Enqueue(callback);
        }

        public static void Clear()
        {
            lock (sLock) sPending.Clear();
        }

        public static void Run()
        {
            while (true)
            {
                object next;
                List<Action<object>> targets;
                lock (sLock)
                {
                    if (sPending.Count == 0) return;
                    next = sPending.Dequeue();
                    Type type = next.GetType();
                    targets = new List<Action<object>>();
                    foreach (var registration in sRegistrations)
                        if (registration.Key == type) targets.Add(registration.Value.Value);
                }
                foreach (Action<object> target in targets) target(next);
            }
        }
    }
}
