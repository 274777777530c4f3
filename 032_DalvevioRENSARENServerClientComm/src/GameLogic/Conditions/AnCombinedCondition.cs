/*
 * Base for conditions that combine a list of inner conditions into one answer. IsFulfilledBy picks
 * which inner conditions take part and hands them to the subclass's Aggregate, which decides how
 * their results combine. Implementing IEnumerable together with Add lets instances be built with
 * collection initializers, and lets the converters walk the list and refill it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using JsonFx.Json;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	public abstract class AnCombinedCondition<T> : ICondition<T>, IEnumerable<ICondition<T>>
		where T : class
	{
		private static readonly IEnumerable<KeyValuePair<string, SerializableMember>> sEmptyAdditionalMembers = new KeyValuePair<string, SerializableMember>[0]; 
		
		private readonly List<ICondition<T>> mInnerConditions = new List<ICondition<T>>();
		
		[UsedImplicitly]
		protected AnCombinedCondition()
		{
		}

		public bool IsFulfilledBy(T testee)
		{
			IEnumerable<ICondition<T>> conditionsToCheck = mInnerConditions;
			var calculationParameters = testee as ICalculationParameters;
			// When the testee is a calculation in the BaseCostsAndConditions usage, only inner
			// conditions marked IBaseCondition are checked. Nested ConditionAnd and ConditionOr
			// implement it, so they stay and filter their own children.
			if (calculationParameters != null && calculationParameters.Usage == ActivityUsage.BaseCostsAndConditions)
			{
				conditionsToCheck = conditionsToCheck.Where(c => c is IBaseCondition);	
			}
			
			return Aggregate(conditionsToCheck, testee);
		}

		public virtual IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers { get { return sEmptyAdditionalMembers; } }

		public IEnumerator<ICondition<T>> GetEnumerator()
		{
			return mInnerConditions.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		
		public void Add(params ICondition<T>[] conditions)
		{
			Dalvevio.Core.Compatibility.Functional.Enumerable.AddMany(mInnerConditions, conditions);
		}

		/// <summary>
		/// Receives the possibly filtered sequence, which is empty when every inner condition was
		/// dropped.
		/// </summary>
		protected abstract bool Aggregate(IEnumerable<ICondition<T>> conditionsToCheck, T testee);
	}
}
