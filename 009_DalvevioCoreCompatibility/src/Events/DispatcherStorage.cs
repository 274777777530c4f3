/*
 * Keeps per-event-type storage for a dispatcher: a cache of MethodInfo objects produced by a
 * caller-supplied factory, plus separate listener and filter maps, each an object-to-object
 * dictionary keyed by event type. The GetFiltersFor and GetListenersFor methods return null for
 * unknown types. The GetOrAdd methods create an empty map on first use and then return that same
 * instance. The Clear methods drop a type's whole map.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using bDebug = Dalvevio.Core.Compatibility.Diagnostic;

namespace Dalvevio.Core.Compatibility.Events {
	public class DispatcherStorage : IDispatcherStorage {
		private readonly Dictionary<Type, MethodInfo> mEventTypesToBoundGenericMethods =
			new Dictionary<Type, MethodInfo>();

		private readonly Dictionary<Type, Dictionary<object, object>> mFilters = new Dictionary<Type, Dictionary<object, object>>();
		private readonly Dictionary<Type, Dictionary<object, object>> mListeners = new Dictionary<Type, Dictionary<object, object>>();

		private static TValue GetOrAdd<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> creator) {
			// creator runs only on a miss, so the MethodInfo factory is called at most once per
			// type, since entries in that cache are never removed.
			if (!dictionary.ContainsKey(key))
				dictionary[key] = creator(key);
			return dictionary[key];
		}

		public IDictionary<object, object> GetFiltersFor(Type type) {
			if (!mFilters.ContainsKey(type))
				return null;
			return mFilters[type];
		}

		public IDictionary<object, object> GetListenersFor(Type type) {
			if (!mListeners.ContainsKey(type))
				return null;
			return mListeners[type];
		}

		public MethodInfo GetBoundGenericMethodFromCacheOrAddToCache(Type type, Func<Type, MethodInfo> creator) {
			return GetOrAdd(mEventTypesToBoundGenericMethods, type, creator);
		}

		public IDictionary<object, object> GetOrAddListenersFor(Type type) {
			return GetOrAdd(mListeners, type, _ => new Dictionary<object, object>());
		}

		public IDictionary<object, object> GetOrAddFiltersFor(Type type) {
			return GetOrAdd(mFilters, type, _ => new Dictionary<object, object>());
		}

		public void ClearListenersFor(Type type) {
			mListeners.Remove(type);
		}

		public void ClearFiltersFor(Type type) {
			mFilters.Remove(type);
		}
	}
}
