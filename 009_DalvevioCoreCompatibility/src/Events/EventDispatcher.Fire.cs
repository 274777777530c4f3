using System;
using System.Linq;

namespace Dalvevio.Core.Compatibility.Events
{
	/// <summary>
	/// The filter and dispatch steps of TypedFire. Filters and listeners registered for any type in
	/// the event's chain from object down to its own type apply, base types first.
	/// </summary>
	public partial class EventDispatcher<TStorage>
	{
		/// <summary>
		/// True when every filter accepts the event. A filter that throws is reported through
		/// OnExceptionThrownWhileFiltering and counts as rejecting; the filters after a rejecting
		/// one are not asked.
		/// </summary>
		private bool FilterEvent<T>(T ev) where T : IEvent
		{
			var filters = GetDelegatesForEvent(ev, mStorage.GetFiltersFor, ExtractPredicates<T>).ToList();
			foreach (var filter in filters)
			{
				try
				{
					if (!filter(ev))
					{
						return false;
					}
				}
				catch (Exception exception)
				{
					OnExceptionThrownWhileFiltering(ev, exception);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Calls every listener whose condition accepts the event and tells whether there was one.
		/// The listeners are collected first, so a listener may subscribe or unsubscribe others
		/// while it runs. A listener that throws is reported through
		/// OnExceptionThrownWhileListening, and the remaining listeners still run.
		/// </summary>
		private bool DispatchEvent<T>(T ev) where T : IEvent
		{
			var actions = GetDelegatesForEvent(ev, mStorage.GetListenersFor, listeners => ExtractActions(ev, listeners)).ToList();
			foreach (var action in actions)
			{
				try
				{
					action(ev);
				}
				catch (Exception exception)
				{
					OnExceptionThrownWhileListening(ev, exception);
				}
			}
			return actions.Count > 0;
		}
	}
}
