/*
 * Stores dispatcher state per event type: maps of listeners and of filters that can be read, added
 * or cleared, and a cache of bound generic methods keyed by type.
 */
namespace Dalvevio.Core.Compatibility.Events {
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    public interface IDispatcherStorage {
        IDictionary<object, object> GetFiltersFor(Type type);
        IDictionary<object, object> GetListenersFor(Type type);
        /// <summary>
        /// Returns the cached MethodInfo for type, or uses creator with that type to build one and
        /// cache it.
        /// </summary>
        MethodInfo GetBoundGenericMethodFromCacheOrAddToCache(Type type, Func<Type, MethodInfo> creator);
        IDictionary<object, object> GetOrAddListenersFor(Type type);
        IDictionary<object, object> GetOrAddFiltersFor(Type type);
        void ClearListenersFor(Type type);
        void ClearFiltersFor(Type type);
    }
}
