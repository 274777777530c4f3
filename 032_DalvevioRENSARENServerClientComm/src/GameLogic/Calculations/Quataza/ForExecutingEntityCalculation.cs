/*
 * Wraps one entity calculation and runs it on the activity's executing entity. It does nothing
 * when there is no executing entity. Add lets the class be filled by a collection initializer: the
 * first calculation is stored directly, and later ones are merged into a
 * CombinedEntityCalculation. Enumerating it as IRequiredContextEntries walks the inner calculation
 * tree depth-first and yields every node that implements that interface. Tooltip lookup and
 * enumeration both read InnerCalculation, so at least one calculation must be set first.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	[fsIgnoreIEnumberable]
	public class ForExecutingEntityCalculation : ASourceCalculation, IEnumerable<IRequiredContextEntries>, IEnumerable<IEntityCalculation>
	{
		public AnEntityCalculation InnerCalculation { get; set; }

		[fsIgnore]
		public override IEnumerable<ITooltipRelevantCalculation> TooltipRelevantCalculations
		{
			get
			{
				return InnerCalculation.TooltipRelevantCalculations;
			}
		}

		[UsedImplicitly]
		public ForExecutingEntityCalculation()
		{
		}

		/// <summary>
		/// Enumerating this type as IEntityCalculation always throws NotImplementedException; only
		/// the IRequiredContextEntries enumerator is usable.
		/// </summary>
		IEnumerator<IEntityCalculation> IEnumerable<IEntityCalculation>.GetEnumerator()
		{
			throw new System.NotImplementedException("Not implemented on purpose!");
		}

		public IEnumerator<IRequiredContextEntries> GetEnumerator()
		{
			return DetermineRequiredContextEntries(InnerCalculation);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override void ApplyTo(ActivityParameters activityParameters)
		{
			var executingEntity = activityParameters.ExecutingEntity;
			if (executingEntity == null)
			{
				return;
			}

			InnerCalculation.ApplyTo(new EntityCalculationParameters(executingEntity, activityParameters));
		}

		/// <summary>
		/// For example, Add(a) stores a; Add(b) replaces it with Combined{a, b}; Add(c) appends to
		/// give {a, b, c}. If the first calculation added is itself a CombinedEntityCalculation,
		/// later ones are appended into that same instance.
		/// </summary>
		public void Add(AnEntityCalculation entityCalculation)
		{
			if (InnerCalculation == null)
			{
				InnerCalculation = entityCalculation;
				return;
			}

			var combinedEntityCalculation = InnerCalculation as CombinedEntityCalculation;
			if (combinedEntityCalculation != null)
			{
				combinedEntityCalculation.Add(entityCalculation);
				return;
			}

			InnerCalculation = new CombinedEntityCalculation { InnerCalculation, entityCalculation };
		}

		/// <summary>
		/// A node is yielded before its children. A node that is not an
		/// IEnumerable&lt;IEntityCalculation&gt; ends the recursion on that branch.
		/// </summary>
		IEnumerator<IRequiredContextEntries> DetermineRequiredContextEntries(IEntityCalculation anEntityCalculation)
		{
			var requiredContextEntries = anEntityCalculation as IRequiredContextEntries;
			if (requiredContextEntries != null)
			{
				yield return requiredContextEntries;
			}

			var enumerable = anEntityCalculation as IEnumerable<IEntityCalculation>;
			if (enumerable == null)
			{
				yield break;
			}

			foreach (var innerCalculation in enumerable)
			{
				var enumerator = DetermineRequiredContextEntries(innerCalculation);
				while (enumerator.MoveNext())
				{
					yield return enumerator.Current;
				}
			}
		}
	}
}
