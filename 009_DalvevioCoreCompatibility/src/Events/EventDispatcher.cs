/*
 * Routes events to listeners and filters that are stored per event type in a storage object. Fire
 * reads the event's runtime type and gets a TypedFire<T> bound to that type, cached in the
 * storage, then invokes it by reflection. TypedFire runs FilterEvent and then DispatchEvent, and
 * it calls OnEventWithoutListener when dispatch returns false. The helpers collect stored
 * delegates along the event's base-class chain, base types first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.Core.Compatibility.Events
{
	public partial class EventDispatcher<TStorage> : IEventDispatcher
		where TStorage : IDispatcherStorage, new()
	{
		private readonly TStorage mStorage;
		private readonly MethodInfo mTypeFireMethod;

		public EventDispatcher()
		{
			mStorage = new TStorage();
			OnEventWithoutListener = Functional.Null.Action<IEvent>();
			OnExceptionThrownWhileFiltering = Functional.Null.Action<IEvent, Exception>();
			OnExceptionThrownWhileListening = Functional.Null.Action<IEvent, Exception>();
			// GetMethod without binding flags finds only public methods. TypedFire must stay
			// public and keep this name, or the lookup returns null and Fire fails on Invoke.
			mTypeFireMethod = GetType().GetMethod("TypedFire");
		}

		public Action<IEvent> OnEventWithoutListener { get; set; }
		public Action<IEvent, Exception> OnExceptionThrownWhileFiltering { get; set; }
		public Action<IEvent, Exception> OnExceptionThrownWhileListening { get; set; }

		public void SubscribeListener<T>(Action<T> listener) where T : IEvent
		{
			SubscribeListener(listener, Functional.Null.True<T>());
		}

		public void SubscribeListener<T>(Action<T> listener, Predicate<T> condition) where T : IEvent
		{
			var listeners = mStorage.GetOrAddListenersFor(typeof(T));
			// The listener delegate is the key, so subscribing an equal delegate again replaces
			// its condition rather than adding a second entry.
			listeners[listener] = condition;
		}

		public void SubscribeFilter<T>(Predicate<T> filter) where T : IEvent
		{
			var filters = mStorage.GetOrAddFiltersFor(typeof(T));
			// Filters are stored as keys with a null value, which uses the dictionary as a set.
			// ExtractPredicates reads only the keys.
			filters[filter] = null;
		}

		public void UnsubscribeListener<T>(Action<T> listener) where T : IEvent
		{
			var eventType = typeof(T);
			var listeners = mStorage.GetListenersFor(eventType);
			if (listeners == null)
			{
				return;
			}

			listeners.Remove(listener);

			if (!listeners.Any())
			{
				mStorage.ClearListenersFor(eventType);
			}
		}

		public void UnsubscribeFilter<T>(Predicate<T> filter) where T : IEvent
		{
			var eventType = typeof(T);
			var filters = mStorage.GetFiltersFor(eventType);
			if (filters == null)
			{
				return;
			}

			filters.Remove(filter);

			if (!filters.Any())
			{
				mStorage.ClearFiltersFor(eventType);
			}
		}

		public void Fire(IEvent ev)
		{
			// The type comes from the object at runtime. An event of class Derived passed as
			// IEvent runs TypedFire<Derived>.
			var typedPostMethod = GetBoundGenericMethod(ev.GetType());
			typedPostMethod.Invoke(this, new object[] { ev });
		}

		private static IEnumerable<Predicate<T>> ExtractPredicates<T>(IDictionary<object, object> filters)
		{
			return filters.Keys.Cast<Predicate<T>>();
		}

		private static IEnumerable<Type> GetTypeChainFromBaseTo(Type leafType)
		{
			var allTypes = new List<Type>();
			var type = leafType;

			while (type != null)
			{
				allTypes.Add(type);
				type = type.BaseType;
			}

			// The list is reversed so it runs from object down to the leaf. For Derived : Base it
			// gives object, Base, Derived. Interfaces are never part of the chain.
			allTypes.Reverse();
			return allTypes;
		}

		private static IEnumerable<TDelegate> GetDelegatesForEvent<TEvent, TDelegate>(TEvent ev, Func<Type, IDictionary<object, object>> storageRetriever, Func<IDictionary<object, object>, IEnumerable<TDelegate>> delegateRetriever)
		{
			return GetTypeChainFromBaseTo(ev.GetType())
				.Select(storageRetriever)
				.NotNull()
				.SelectMany(delegateRetriever);
		}

		private static IEnumerable<Action<T>> ExtractActions<T>(T ev, IEnumerable<KeyValuePair<object, object>> listeners)
		{
			// Each value is the listener's condition, and only keys whose condition accepts ev are
			// kept. Entries stored under a base type cast through the contravariance of
			// Predicate<in T> and Action<in T>, which applies to reference types.
			return listeners
				.Where(kvp => ((Predicate<T>)kvp.Value)(ev))
				.SelectKeys()
				.Cast<Action<T>>();
		}

		private void HandleEventWithoutListener(IEvent ev)
		{
			OnEventWithoutListener(ev);
		}

		private MethodInfo GetBoundGenericMethod(Type eventType)
		{
			return mStorage.GetBoundGenericMethodFromCacheOrAddToCache(eventType, t => mTypeFireMethod.MakeGenericMethod(eventType));
		}

		[UsedImplicitly]
		public void TypedFire<T>(T ev) where T : IEvent
		{
			if (!FilterEvent(ev))
			{
				return;
			}
			if (!DispatchEvent(ev))
			{
				HandleEventWithoutListener(ev);
			}
		}
	}
}
