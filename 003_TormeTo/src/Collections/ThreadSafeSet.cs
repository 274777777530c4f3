/*
 * Wraps a HashSet in a set that locks the inner set for every change and membership test, and
 * turns away null items. Each change bumps an iteration cache. Enumeration fetches a list from
 * that cache under the lock and walks it after the lock is released. The lower-case methods hold
 * the logic, and the ICollection members forward to them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace TormeTo.Collections
{
	public class ThreadSafeSet<T> : ICollection<T>
	{
		private IterCache<T> iterCache;
		private HashSet<T> map;
		public ThreadSafeSet() {
			this.iterCache = new IterCache<T>();
			this.map = new HashSet<T>();
		}
		public void clear() {
			lock (this.map) {
				this.iterCache.inc();
				this.map.Clear();
			}
		}
		public bool contains(T key) {
			// Reads take the same lock as mutations; null keys are never stored, so they always report false.
			lock (this.map) {
				return key != null && this.map.Contains(key);
			}
		}
		public int size() {
			return this.map.Count;
		}
		public bool add(T key) {
			if (key == null) {
				return false;
			}
			lock (this.map) {
				// The cache is bumped even when the key is already present and nothing is added;
				// add then returns false.
				this.iterCache.inc();
				if (!this.map.Contains(key)) {
					this.map.Add(key);
					return true;
				}
			}
			return false;
		}
		public bool remove(T key) {
			if (key == null) {
				return false;
			}
			bool result;
			lock (this.map) {
				this.iterCache.inc();
				result = this.map.Remove(key);
			}
			return result;
		}
		public IEnumerable<T> getIterator() {
			List<T> list;
			lock (this.map) {
				list = this.iterCache.CreateIterCopy(this.map);
			}
			return list;
		}
		public IEnumerator<T> GetEnumerator() {
			List<T> list;
			lock (this.map) {
				list = this.iterCache.CreateIterCopy(this.map);
			}
			return list.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			List<T> list = new List<T>();
			lock (this.map) {
				list = this.iterCache.CreateIterCopy(this.map);
			}
			return list.GetEnumerator();
		}
		public void Add(T item) {
			this.add(item);
		}
		public void Clear() {
			this.clear();
		}
		public bool Contains(T item) {
			return this.contains(item);
		}
		/// <summary>
		/// Fills from arrayIndex onward in enumeration order, e.g. three items with arrayIndex 2
		/// land in slots 2, 3 and 4; an array too small throws on the write.
		/// </summary>
		public void CopyTo(T[] array, int arrayIndex) {
			int targetIndex = arrayIndex;
			foreach (T current in this) {
				array[targetIndex++] = current;
			}
		}
		public int Count {
			get {
				return this.size();
			}
		}
		public bool IsReadOnly {
			get {
				return false;
			}
		}
		public bool Remove(T item) {
			return this.remove(item);
		}
	}
}
