/*
 * Redirects an entity calculation from the current target to the source entity: applying it builds
 * fresh parameters aimed at the source from the incoming ones and runs the inner calculation on
 * them. Add merges further calculations into a CombinedEntityCalculation in the same way as
 * ForEachTargetCalculation.Add.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation
{
    [fsIgnoreIEnumberable]
    public class ForSourceEntityCalculation : AnEntityCalculation, IEnumerable<IEntityCalculation>
    {
        [UsedImplicitly]
        public ForSourceEntityCalculation()
        {
        }

        public AnEntityCalculation InnerCalculation { get; set; }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<IEntityCalculation> GetEnumerator()
        {
            throw new NotImplementedException("Not implemented on purpose!");
        }

        /// <summary>
        /// The new parameters take the incoming parameters' Source as their entity and are built
        /// from the incoming parameters themselves; InnerCalculation must be set before this runs.
        /// </summary>
        public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
        {
            var entityCalculationParameterWorkspace = new EntityCalculationParameters(entityCalculationParameters.Source, entityCalculationParameters);
            //apply inner calculation for specific entity
            InnerCalculation.ApplyTo(entityCalculationParameterWorkspace);
        }

        /// <summary>
        /// Grows the same way as ForEachTargetCalculation.Add, except that a null passed while the
        /// inner calculation is already combined is appended rather than skipped.
        /// </summary>
        public void Add(AnEntityCalculation entityCalculation)
        {
            if (InnerCalculation == null)
            {
                InnerCalculation = entityCalculation;
            }
            else
            {
                var combinedCalculation = InnerCalculation as CombinedEntityCalculation;
                if (combinedCalculation != null)
                {
                    combinedCalculation.Add(entityCalculation);
                }
                else
                {
                    AnEntityCalculation newCombinedCalculation;
                    var combinedCalculationIfItExisted = new CombinedEntityCalculation();
                    combinedCalculationIfItExisted.Add(InnerCalculation);
                    combinedCalculationIfItExisted.Add(entityCalculation);
                    newCombinedCalculation = combinedCalculationIfItExisted;
                    InnerCalculation = newCombinedCalculation;
                }
            }
        }
    }
}
