/*
 * Groups several costs over the same context type and treats them as one: it is affordable only
 * when every member is, and deduction applies each member in insertion order. IEnumerable together
 * with Add lets the group be filled with collection initializer syntax.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Framework;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs
{
	[fsIgnoreIEnumberable]
	public class CombinedActivityCost<T> : IActivityCost<T>, IEnumerable<IActivityCost<T>>
		where T : class
	{
		public List<IActivityCost<T>> Costs { get; private set; }

		public CombinedActivityCost()
		{
			Costs = new List<IActivityCost<T>>();
		}

		public void DeductFrom(T context)
		{
			foreach (var cost in Costs)
			{
				// No affordability check happens here; that is left to CanBeAffordedBy.
				cost.DeductFrom(context);
			}
		}

		public bool CanBeAffordedBy(T context)
		{
			// All returns true on an empty list, so a combination with no members is always
			// affordable.
			return Costs.All(c => c.CanBeAffordedBy(context));
		}

		public bool IsFulfilledBy(T testee)
		{
			return CanBeAffordedBy(testee);
		}

		public IEnumerator<IActivityCost<T>> GetEnumerator()
		{
			return Costs.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Add(IActivityCost<T> cost)
		{
			Costs.Add(cost);
		}

		public override string ToString()
		{
			return GetType().Name;
		}
	}
}
