/*
 * Combined condition that holds when any checked inner condition holds; it is serialized through
 * OrConditionConverter.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	[fsObject(Converter = typeof(OrConditionConverter))]
	public class ConditionOr<T>
		: AnCombinedCondition<T>, IBaseCondition
		where T : class
	{
		[UsedImplicitly]
		public ConditionOr()
			: base()
		{
		}

		protected override bool Aggregate(IEnumerable<Dalvevio.GameLogic.Framework.ICondition<T>> conditionsToCheck, T testee)
		{
			// Tracks whether the sequence had any element. A non-empty sequence with no passing
			// condition fails, while an empty one passes, including one emptied by the
			// base-condition filter.
			var mustHaveOne = false;
			foreach (var condition in conditionsToCheck)
			{
				mustHaveOne = true;
				if (condition.IsFulfilledBy(testee))
					return true;
			}
			if (mustHaveOne)
				return false;

			return true;
		}
	}
}
