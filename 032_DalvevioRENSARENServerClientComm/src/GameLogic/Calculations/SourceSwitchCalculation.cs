/*
 * Runs the calculation of the first case whose condition the activity fulfils and ignores the
 * rest; when no case matches, nothing happens. Implementing IEnumerable alongside Add lets cases
 * be listed in a collection initializer, and Add rejects cases that lack a condition or a
 * calculation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Calculations;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	[FullSerializer.fsIgnoreIEnumberable]
	public class SourceSwitchCalculation : ASourceCalculation, IEnumerable<SourceSwitchCalculation.Case>
	{
		public List<Case> Cases { get; set; } = new List<Case>();

		[UsedImplicitly]
		public SourceSwitchCalculation()
		{ }

		public IEnumerator<Case> GetEnumerator()
		{
			return Cases.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override void ApplyTo(ActivityParameters activityContext)
		{
			foreach (var thisCase in Cases)
			{
				// Case order matters: an earlier matching case hides any later one.
				if (thisCase.Condition.IsFulfilledBy(activityContext))
				{
					thisCase.Calculation.ApplyTo(activityContext);
					return;
				}
			}
		}

		public void Add(Case @case)
		{
			if (@case.Condition == null)
			{
				// The exception is thrown before the case is stored, so Cases is left unchanged.
				throw new ArgumentNullException("Condition", "Can't add a case without a condition");
			}
			if (@case.Calculation == null)
			{
				throw new ArgumentNullException("Calculation", "Can't add a case without a calculation");
			}

			Cases.Add(@case);
		}

		public class Case
		{
			public ICondition<ActivityParameters> Condition;
			public ICalculation<ActivityParameters> Calculation;

			// must be c.c. to provide the default c.c. needed by serialisation 
			public Case()
			{ }
		}
	}
}
