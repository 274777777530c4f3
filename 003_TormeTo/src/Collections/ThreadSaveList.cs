/*
 * Wraps a List<T> and a Dictionary so that most operations run under a lock on the inner
 * collection, letting several threads share one instance. Each call that changes contents first
 * calls inc() on the matching IterCache while holding that lock. Each enumeration asks that same
 * IterCache for a List through CreateIterCopy under the lock, then hands that list out, so the
 * caller walks it after the lock is released. The map keeps one IterCache for keys and one for
 * values and bumps both on each change.
 */
using System;
using System.Collections.Generic;

namespace TormeTo.Collections {
    public class ThreadSafeList<T> : System.Collections.Generic.IEnumerable<T> {
        private IterCache<T> iterCache;
        private System.Collections.Generic.List<T> list;

        public ThreadSafeList() {
            this.iterCache = new IterCache<T>();
            this.list = new System.Collections.Generic.List<T>();
        }

        public void clear() {
            lock (list) {
                this.iterCache.inc();
                this.list.Clear();
            }
        }

        /// <summary>
        /// A missing item gives -1, which the uint cast turns into uint.MaxValue.
        /// </summary>
        public uint indexOf(T ob) {
            lock (list) {
                return (uint)list.IndexOf( ob );
            }
        }

        //erstezt ein item mit den nachfolgenden
        public T removeAt( int i ) {
            T retvalue = default(T);
            lock (list) {
                this.iterCache.inc();
                if ( list.Count>i )
                    retvalue = list[i];


                list.RemoveAt( i );
            }
            return retvalue;
        }


        //erstezt das item n position i
        public T setAt( int i, T ele ) {
            T retvalue = default(T);

            lock (list) {
                this.iterCache.inc();
                if ( list.Count > i )
                    retvalue = list[ i ];

                list[ i ] = ele;
            }
            return retvalue;
        }

        /// <summary>
        /// Returns the item that was at i before insertion, which now sits at i + 1. Inserting at i
        /// == Count appends and returns default(T). For example, in [a, b] insert(1, x) gives [a,
        /// x, b] and returns b.
        /// </summary>
        public T insert( int i, T item ) {
            T retvalue = default(T);

            lock (list) {
                this.iterCache.inc();
                if ( list.Count > i )
                    retvalue = list[ i ];

                list.Insert( i, item );
            }
            return retvalue;
            
        }

        public T get(int pos) {
            lock (list) {
                return this.list[pos];
            }
        }

        public int size() {
            return this.list.Count;
        }

        /// <summary>
        /// Returns the index the item lands on, taken as Count before Add. A null item is not
        /// stored and also returns 0, which is the same result as a first add to an empty list.
        /// </summary>
        public int add(T data) {
            if (data == null) return 0;
            int result = 0;
            lock (list) {
                this.iterCache.inc();

                result = this.list.Count;
                this.list.Add(data);
                return result;
            }
        }

        public bool remove(T data) {
            lock (list) {
                this.iterCache.inc();
                return this.list.Remove(data);
            }
        }

        /// <summary>
        /// Unlike indexOf, a miss gives int.MaxValue rather than -1 or uint.MaxValue. inc() runs
        /// even when nothing was found.
        /// </summary>
        public int removeAndGetIndex(T data) {
            int index;
            lock (list) {
                this.iterCache.inc();
                index = this.list.IndexOf(data);
                if (index != -1) {
                    this.list.RemoveAt(index);
                    return index;
                }
                return int.MaxValue;
            }
        }

        /// <summary>
        /// Takes from index 0, so items added with add come out first in, first out. An empty list
        /// yields default(T), and inc() still runs.
        /// </summary>
        public T takeFront() {
            T data;
            lock (list) {
                this.iterCache.inc();
                if (this.list.Count == 0) return default(T);
                data = this.list[0];
                this.list.RemoveAt(0);
            }
            return data;
        }

        public bool contains(T ob)
        {
            lock (list) {
                return this.list.Contains(ob);
            }
        }

        /// <summary>
        /// Returns the List produced by CreateIterCopy rather than the inner list. The lock covers
        /// only producing it, so the caller enumerates without holding the lock.
        /// </summary>
        public IEnumerable<T> getIterator() {
            List<T> copy;
            lock (this.list) {
                copy = this.iterCache.CreateIterCopy(this.list);
            }
            return copy;
        }

        public IEnumerator<T> GetEnumerator() {
            List<T> copy;
            lock (this.list) {
                copy = this.iterCache.CreateIterCopy(this.list);
            }
            return copy.GetEnumerator();
        }

        /// <summary>
        /// The non-generic path takes the same route as the generic one, so foreach over either
        /// interface sees the same list.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            List<T> copy;
            lock (this.list) {
                copy = this.iterCache.CreateIterCopy(this.list);
            }
            return copy.GetEnumerator();
        }
    }

    /// <summary>
    /// Keys and values use separate IterCache instances because their element types differ.
    /// </summary>
    public class ThreadSafeMap<T, T2> {
        private IterCache<T2> valueCache;
        private IterCache<T> keyCache;
        private Dictionary<T, T2> map;

        public ThreadSafeMap() {
            this.valueCache = new IterCache<T2>();
            this.keyCache = new IterCache<T>();
            this.map = new Dictionary<T, T2>();
        }

        public void clear() {
            lock (this.map) {
                this.valueCache.inc();
                this.keyCache.inc();
                this.map.Clear();
            }
        }

        /// <summary>
        /// A missing key and a key stored with default(T2) both return default(T2). The null check
        /// runs before locking and keeps a null key away from Dictionary, which rejects it.
        /// </summary>
        public T2 get(T key) {
            if (key == null) return default(T2);
            lock (this.map) {
                if (this.map.ContainsKey(key)) return this.map[key];
            }
            return default(T2);
        }

        public uint size() {
            return (uint)this.map.Count;
        }

        /// <summary>
        /// Overwrites any existing entry, because Remove before Add keeps Dictionary.Add from
        /// throwing on a duplicate key. A null key is ignored without notice.
        /// </summary>
        public void add(T key, T2 value) {
            if (key == null) return;
            lock (this.map) {
                this.valueCache.inc();
                this.keyCache.inc();
                this.map.Remove(key);
                this.map.Add(key, value);
            }
        }

        public void remove(T key) {
            if (key == null) return;
            lock (this.map) {
                this.valueCache.inc();
                this.keyCache.inc();
                this.map.Remove(key);
            }
        }

        /// <summary>
        /// Keys and values come from separate calls under separate locks, so a change between the
        /// two calls can leave them out of step.
        /// </summary>
        public IEnumerable<T> getKeyIterator() {
            List<T> cache;
            lock (this.map) {
                cache = this.keyCache.CreateIterCopy(this.map.Keys);
            }
            return cache;
        }

        public IEnumerable<T2> getValueIterator() {
            List<T2> cache;
            lock (this.map) {
                cache = this.valueCache.CreateIterCopy(this.map.Values);
            }
            return cache;
        }

        public bool contains(T entityId) {
            lock (this.map) {
                return this.map.ContainsKey(entityId);
            }
        }
    }
}
