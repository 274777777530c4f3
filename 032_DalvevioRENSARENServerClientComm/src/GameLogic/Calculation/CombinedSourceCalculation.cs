/*
 * Combines source calculations into one node: applying it runs each child in list order on the
 * same activity context, and for tooltips and the skill-center choice it answers as the union of
 * its children. It enumerates in two ways: as its source calculations and, through an explicit
 * interface, as those direct children that need context entries.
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
    public class CombinedSourceCalculation : ASourceCalculation, IEnumerable<ISourceCalculation>, IEnumerable<IRequiredContextEntries>
    {
        [UsedImplicitly]
        public CombinedSourceCalculation()
        {
            InnerCalculations = new List<ISourceCalculation>();
        }

        /// <summary>
        /// Settable so the list can be replaced wholesale; the constructor supplies an empty list.
        /// </summary>
        public List<ISourceCalculation> InnerCalculations { get; set; }

        [fsIgnore]
        public override IEnumerable<ITooltipRelevantCalculation> TooltipRelevantCalculations =>
            InnerCalculations.SelectMany(innerCalculation => ((ITooltipInformationSource)innerCalculation).TooltipRelevantCalculations);

        /// <summary>
        /// Filters only the direct children; needs of calculations nested inside them are not
        /// reached here.
        /// </summary>
        IEnumerator<IRequiredContextEntries> IEnumerable<IRequiredContextEntries>.GetEnumerator()
        {
            return InnerCalculations.OfType<IRequiredContextEntries>().GetEnumerator();
        }

        public IEnumerator<ISourceCalculation> GetEnumerator()
        {
            return InnerCalculations.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            foreach (var calculation in InnerCalculations)
            {
                calculation.ApplyTo(activityContext);
            }
        }

        /// <summary>
        /// Null arguments are skipped, so Add(a, null, b) stores two entries.
        /// </summary>
        public void Add(params ISourceCalculation[] calculations)
        {
            foreach (ISourceCalculation calculation in calculations)
            {
                if (calculation != null)
                {
                    InnerCalculations.Add(calculation);
                }
            }
        }

        /// <summary>
        /// True as soon as one child returns true; an empty list yields false.
        /// </summary>
        public override bool UseSourceEntityAsSkillCenter()
        {
            return InnerCalculations.Any(m => m.UseSourceEntityAsSkillCenter());
        }
    }
}
