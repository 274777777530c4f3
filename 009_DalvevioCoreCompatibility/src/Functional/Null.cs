/*
 * Hands out shared no-op delegates, always-true and always-false predicates, and identity
 * functions. Each is created on first request and stored in a static string-keyed cache, so
 * repeated calls with the same type arguments return the same delegate instance. The key is a kind
 * prefix followed by the full names of the type arguments. Enumerable is not cached and forwards
 * straight to Enumerable.Empty.
 */
namespace Dalvevio.Core.Compatibility.Functional
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class Null
    {
        /// <summary>
        /// The cache gains one entry per distinct kind and type combination requested and is never
        /// cleared.
        /// </summary>
        private static readonly Dictionary<string, object> sCache = new Dictionary<string, object>();

        /// <summary>
        /// The factory runs only when the key is missing. Later calls return the stored object,
        /// which callers cast back to the delegate type for that key.
        /// </summary>
        private static object GetOrAdd(string key, Func<object> createDefault)
        {
            if (!sCache.ContainsKey(key))
            {
                sCache.Add(key, createDefault());
            }

            return sCache[key];
        }

        public static Action Action()
        {
            return (Action)GetOrAdd
            (
                "Action",
                () => new Action(() => {})
            );
        }

        public static Action<T> Action<T>()
        {
            return (Action<T>)GetOrAdd
            (
                "Action" + typeof(T).FullName,
                () => new Action<T>((_) => {})
            );
        }

        public static Action<U, V> Action<U, V>()
        {
            return (Action<U, V>)GetOrAdd
            (
                "Action" + typeof(U).FullName + typeof(V).FullName,
                () => new Action<U, V>((u, v) => {})
            );
        }

        public static Predicate<T> True<T>()
        {
            return (Predicate<T>)GetOrAdd
            (
                "True" + typeof(T).FullName,
                () => new Predicate<T>((_) => true)
            );
        }

        public static Predicate<T> False<T>()
        {
            return (Predicate<T>)GetOrAdd
            (
                "False" + typeof(T).FullName,
                () => new Predicate<T>((_) => false)
            );
        }

        public static Func<T, T> UnaryIdentity<T>()
        {
            return (Func<T, T>)GetOrAdd
            (
                "UnaryIdentity" + typeof(T).FullName,
                () => new Func<T, T>((v) => v)
            );
        }

        public static IEnumerable<T> Enumerable<T>()
        {
            // The name is qualified with global:: because the method is itself called Enumerable,
            // which would otherwise hide System.Linq.Enumerable here.
            return global::System.Linq.Enumerable.Empty<T>();
        }
    }
}
