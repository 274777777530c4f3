/*
 * Runs an entity-level calculation against one entity that a subclass picks out of the activity
 * parameters. Because it has Add and implements IEnumerable, inner calculations can be written
 * with collection-initializer syntax. ApplyTo asks GetEntity for the target and skips the work
 * when none is found; otherwise it wraps the entity and activity parameters in
 * EntityCalculationParameters for InnerCalculation. Enumerating the object walks InnerCalculation
 * depth first and yields each calculation in it that declares required context entries.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public abstract class AForEntityCalculation: ASourceCalculation, IEnumerable<IRequiredContextEntries>
    {
        public AnEntityCalculation InnerCalculation { get; set; } = null;

        [fsIgnore]
        public override IEnumerable<ITooltipRelevantCalculation> TooltipRelevantCalculations => InnerCalculation.TooltipRelevantCalculations;

        #region Public methods

        #region IEnumerable Members
        public IEnumerator<IRequiredContextEntries> GetEnumerator()
        {
            return DetermineRequiredContextEntries(InnerCalculation);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            Entity entity = GetEntity(activityParameters);
            // A null entity means there is nothing to apply to, so the inner calculation is not
            // run at all.
            if (entity == null) return;
            InnerCalculation.ApplyTo(new EntityCalculationParameters(entity, activityParameters));
        }
        #endregion

        #region Private methods

        protected abstract Entity GetEntity(ActivityParameters activityParameters);

        [UsedImplicitly]
        public AForEntityCalculation()
        {
        }

        /// <summary>
        /// Grows InnerCalculation without losing earlier entries. The first Add stores the
        /// calculation directly, the second wraps both in a new CombinedEntityCalculation, and
        /// later Adds go to that combination. For example, Add(a), Add(b), Add(c) leaves one
        /// combined calculation to which a, b and then c were added.
        /// </summary>
        public void Add(AnEntityCalculation entityCalculation)
        {
            if (this.InnerCalculation == null)
            {
                this.InnerCalculation = entityCalculation;
            }
            else
            {
                //If not empty, check if inner calculation is already a combined calc
                if (this.InnerCalculation is CombinedEntityCalculation)
                {
                    ((CombinedEntityCalculation)this.InnerCalculation).Add(entityCalculation);
                }
                else
                {
                    CombinedEntityCalculation combinedEntityCalculation = new CombinedEntityCalculation();
                    combinedEntityCalculation.Add(this.InnerCalculation);
                    combinedEntityCalculation.Add(entityCalculation);
                    this.InnerCalculation = combinedEntityCalculation;
                }
            }
        }

        private IEnumerator<IRequiredContextEntries> DetermineRequiredContextEntries(IEntityCalculation anEntityCalculation)
        {
            {
                // A calculation is yielded before any of its children when it declares required
                // context entries itself.
                if (anEntityCalculation is IRequiredContextEntries esCondition)
                {
                    yield return esCondition;
                }
            }

            // Composite calculations that expose their children as IEnumerable<IEntityCalculation>
            // are descended into, so a child's entries come before those of the next sibling.
            if (anEntityCalculation is IEnumerable<IEntityCalculation> calculationEnumerable)
            {
                foreach (var innerCalculation in calculationEnumerable)
                {
                    //recursion not possible in iterator...
                    IEnumerator<IRequiredContextEntries> enumerator = this.DetermineRequiredContextEntries(innerCalculation);
                    while (enumerator.MoveNext())
                    {
                        yield return enumerator.Current;
                    }
                }
            }
        }

        #endregion
    }
}
