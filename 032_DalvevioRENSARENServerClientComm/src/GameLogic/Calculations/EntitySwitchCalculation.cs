/*
 * Runs the calculation of the first case whose condition holds for the given entity parameters,
 * and only that one. When no case matches, nothing happens. Implementing IEnumerable alongside Add
 * lets cases be written with collection-initializer syntax. Add rejects any case that lacks a
 * condition or a calculation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Calculations;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    [fsIgnoreIEnumberable]
    public class EntitySwitchCalculation : AnEntityCalculation, IEnumerable<EntitySwitchCalculation.Case>
    {
        public List<Case> Cases { get; set; } = new List<Case>();

        [UsedImplicitly]
        public EntitySwitchCalculation()
        {
        }

        public IEnumerator<Case> GetEnumerator()
        {
            return Cases.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override void ApplyTo(EntityCalculationParameters activityContext)
        {
            foreach (var pair in Cases)
            {
                // Cases are tested in list order, so earlier cases take precedence. The return
                // stops the search at the first match.
                if (pair.Condition.IsFulfilledBy(activityContext))
                {
                    pair.Calculation.ApplyTo(activityContext);
                    return;
                }
            }
        }

        public void Add(Case @case)
        {
            // These null checks cover only cases added through Add. Entries placed straight into
            // Cases are not checked.
            if (@case.Condition == null)
            {
                throw new ArgumentNullException(nameof(Case.Condition), "Can't add a case without a condition");
            }
            if (@case.Calculation == null)
            {
                throw new ArgumentNullException(nameof(Case.Calculation), "Can't add a case without a calculation");
            }

            Cases.Add(@case);
        }

        public class Case
        {
            public ICalculation<EntityCalculationParameters> Calculation;

            public ICondition<EntityCalculationParameters> Condition;
        }
    }
}
