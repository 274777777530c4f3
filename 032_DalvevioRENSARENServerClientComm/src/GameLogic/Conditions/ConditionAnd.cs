/*
 * Combined condition that holds only when every checked inner condition holds; it is serialized
 * through AndConditionConverter.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
	[fsObject(Converter = typeof(AndConditionConverter))]
	public class ConditionAnd<T>
		: AnCombinedCondition<T>, IBaseCondition
		where T : class
	{
		[UsedImplicitly]
		public ConditionAnd()
			: base()
		{

		}

		protected override bool Aggregate(IEnumerable<Dalvevio.GameLogic.Framework.ICondition<T>> conditionsToCheck, T testee)
		{
			// Stops at the first failing condition, so later ones are not evaluated. An empty
			// sequence yields true.
			foreach (var c in conditionsToCheck)
			{
				if (!c.IsFulfilledBy(testee))
					return false;
			}
			return true;
		}
	}
}
