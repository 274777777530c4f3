/*
 * Branches a source calculation on a condition over the activity context, running InnerCalculation
 * when the condition holds and ElseCalculation otherwise. Both branches are exposed through
 * enumeration, so code that walks the calculation tree can reach them.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.GameLogic.Framework;
using FullSerializer;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation
{
    [fsIgnoreIEnumberable]
    public class ConditionalSourceCalculation : ASourceCalculation, IEnumerable<ISourceCalculation>
    {
        [UsedImplicitly]
        public ConditionalSourceCalculation()
        {
        }

        public ISourceCalculation InnerCalculation { get; set; }

        public ISourceCalculation ElseCalculation { get; set; }

        public ICondition<ActivityParameters> InnerCondition { get; set; }

        /// <summary>
        /// Always yields exactly two items, inner first and else second, and either may be null
        /// when that branch is unset.
        /// </summary>
        private IEnumerable<ISourceCalculation> Calculations
        {
            get
            {
                yield return InnerCalculation;
                yield return ElseCalculation;
            }
        }

        public IEnumerator<ISourceCalculation> GetEnumerator()
        {
            return Calculations.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            // A missing condition is reported as an ArgumentException naming InnerCondition,
            // instead of failing later with a null dereference.
            if (InnerCondition == null)
            {
                throw new ArgumentException(string.Format("InnerCondition for {0} not set", nameof(ConditionalSourceCalculation)), "InnerCondition");
            }

            // Only one branch runs; if the branch for the chosen outcome is unset, the context is
            // left untouched.
            if (InnerCondition.IsFulfilledBy(activityContext))
            {
                if (InnerCalculation != null)
                {
                    InnerCalculation.ApplyTo(activityContext);
                }
            }
            else if (ElseCalculation != null)
            {
                ElseCalculation.ApplyTo(activityContext);
            }
        }
    }
}
