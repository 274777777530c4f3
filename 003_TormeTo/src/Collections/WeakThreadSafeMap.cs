/*
 * Maps keys to values that are held only through weak references, so an entry stops yielding its
 * value once the garbage collector reclaims the target. Reads and changes lock the inner
 * dictionary and bump separate key and value iteration caches. Dead entries are dropped lazily:
 * add replaces a dead entry for its key, and each add or remove counts toward a periodic sweep.
 * The key and value iterators rebuild their lists only when their cache reports a change, and they
 * list only live entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using TormeTo.Logging;
namespace TormeTo.Collections
{
	public class WeakThreadSafeMap<T, T2>
	{
		private int changesSinceLastChecked;
		private IterCache<T> keyCache;
		private IterCache<T2> valueCache;
		private Dictionary<T, WeakReference> map;
		public WeakThreadSafeMap() {
			this.keyCache = new IterCache<T>();
			this.valueCache = new IterCache<T2>();
			this.map = new Dictionary<T, WeakReference>();
			this.changesSinceLastChecked = 0;
		}
		public void clear() {
			lock (this.map) {
				this.keyCache.inc();
				this.valueCache.inc();
				this.map.Clear();
			}
		}
		/// <summary>
		/// Returns default(T2) for a null key, a missing key, a reclaimed target, or an
		/// InvalidOperationException while reading. The target is read into a local before IsAlive
		/// is checked, so it cannot be reclaimed in between.
		/// </summary>
		public T2 get(T key) {
			if (key == null) {
				return default(T2);
			}
			lock (this.map) {
				this.keyCache.inc();
				this.valueCache.inc();
				if (this.map.ContainsKey(key)) {
					WeakReference weakReference = this.map[key];
					try {
						T2 result = (T2)weakReference.Target;
						if (weakReference.IsAlive) {
							return result;
						}
					}
					catch (InvalidOperationException) {
					}
				}
			}
			return default(T2);
		}
		public int size() {
			return this.map.Count;
		}
		public void add(T key, T2 value) {
			if (key == null) {
				return;
			}
			lock (this.map) {
				this.keyCache.inc();
				this.valueCache.inc();
				// A key whose target was reclaimed is removed first, so adding it again is not
				// reported as a duplicate.
				if (this.map.ContainsKey(key)) {
					WeakReference weakReference = this.map[key];
					try {
						if (!weakReference.IsAlive) {
							this.map.Remove(key);
						}
					}
					catch (InvalidOperationException) {
					}
				}
				// A still-live entry for the key is logged with the caller's stack trace, then
				// replaced by the new value.
				if (this.map.ContainsKey(key)) {
					StackTrace stackTrace = new StackTrace();
					WeakThreadSafeMap<T, T2>.logger.Warn("Duplicate Key " + key.ToString() + " added trace: " + stackTrace.ToString());
					this.map.Remove(key);
				}
				this.map.Add(key, new WeakReference(value));
				this.checkForChanges();
			}
		}
		/// <summary>
		/// Runs on each add and remove under the caller's lock; the 101st call resets the counter
		/// and removes every dead entry. Keys are gathered first and removed afterwards, because a
		/// Dictionary cannot be changed while it is being enumerated.
		/// </summary>
		private void checkForChanges() {
			this.changesSinceLastChecked++;
			if (this.changesSinceLastChecked > 100) {
				this.changesSinceLastChecked = 0;
				List<T> deadKeys = new List<T>();
				IEnumerator<KeyValuePair<T, WeakReference>> enumerator = this.map.GetEnumerator();
				while (enumerator.MoveNext()) {
					KeyValuePair<T, WeakReference> current = enumerator.Current;
					if (!current.Value.IsAlive) {
						deadKeys.Add(current.Key);
					}
				}
				foreach (T deadKey in deadKeys) {
					this.map.Remove(deadKey);
				}
			}
		}
		public void remove(T key) {
			if (key == null) {
				return;
			}
			lock (this.map) {
				this.keyCache.inc();
				this.valueCache.inc();
				if (this.map.ContainsKey(key)) {
					this.map.Remove(key);
				}
				this.checkForChanges();
			}
		}
		public IEnumerable<T> getKeyIterator() {
			List<T> keys;
			lock (this.map) {
				if (this.keyCache.Changed()) {
					keys = new List<T>();
					this.keyCache.Set(keys);
					IEnumerator<KeyValuePair<T, WeakReference>> enumerator = this.map.GetEnumerator();
					while (enumerator.MoveNext()) {
						KeyValuePair<T, WeakReference> current = enumerator.Current;
						if (current.Value.IsAlive) {
							keys.Add(current.Key);
						}
					}
				} else {
					keys = this.keyCache.Get();
				}
			}
			return keys;
		}
		public IEnumerable<T2> getValueIterator() {
			List<T2> values;
			lock (this.map) {
				values = this.valueCache.Get();
				// Also rebuilds when the cache holds no list yet.
				if (this.valueCache.Changed() || values == null) {
					values = new List<T2>();
					this.valueCache.Set(values);
					IEnumerator<WeakReference> enumerator = this.map.Values.GetEnumerator();
					while (enumerator.MoveNext()) {
						WeakReference current = enumerator.Current;
						try {
							T2 value = (T2)current.Target;
							if (current.IsAlive) {
								values.Add(value);
							}
						}
						catch (InvalidOperationException) {
						}
					}
				}
			}
			return values;
		}
		private static ILogger logger = LogManager.GetLogger("WeakThreadSafeMap");
	}
}
