/*
 * Groups several entity calculations into one node that runs them in list order against the same
 * parameters, exposes them as children through enumeration, and merges their tooltip
 * contributions.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation
{
    [fsIgnoreIEnumberable]
    public class CombinedEntityCalculation : AnEntityCalculation, IEnumerable<IEntityCalculation>
    {
        [UsedImplicitly]
        public CombinedEntityCalculation()
        {
        }

        /// <summary>
        /// Applied and enumerated in insertion order; it starts empty, so an empty combination
        /// applies nothing.
        /// </summary>
        public List<IEntityCalculation> InnerCalculations { get; set; } = new List<IEntityCalculation>();

        /// <summary>
        /// Flattens the children's tooltip calculations in list order; every child must implement
        /// ITooltipInformationSource or the cast throws InvalidCastException.
        /// </summary>
        [fsIgnore]
        public override IEnumerable<ITooltipRelevantCalculation> TooltipRelevantCalculations =>
            InnerCalculations.SelectMany(innerCalculation => ((ITooltipInformationSource)innerCalculation).TooltipRelevantCalculations);

        public IEnumerator<IEntityCalculation> GetEnumerator()
        {
            return InnerCalculations.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// All children receive the same parameters object, so if a child changes it, the children
        /// after it see the change.
        /// </summary>
        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            foreach (var calculation in InnerCalculations)
            {
                calculation.ApplyTo(parameters);
            }
        }

        /// <summary>
        /// Appends in argument order; unlike CombinedSourceCalculation.Add, null entries are not
        /// filtered out.
        /// </summary>
        public void Add(params IEntityCalculation[] calculations)
        {
            foreach (var calculation in calculations)
            {
                InnerCalculations.Add(calculation);
            }
        }
    }
}
