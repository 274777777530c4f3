/*
 * Runs one entity calculation once per target in the activity's target workspaces, each time with
 * parameters built for that target from the activity context. In sequential mode the per-target
 * results go into a separate builder that is pushed for the length of the loop and then handed
 * back as a single source result. Add grows the inner calculation into a CombinedEntityCalculation
 * as more calculations are added, and enumeration reports the context entries that the inner tree
 * needs.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation
{
    [fsIgnoreIEnumberable]
    public class ForEachTargetCalculation : ASourceCalculation, IEnumerable<IRequiredContextEntries> ,IEnumerable<IEntityCalculation>
    {
        [UsedImplicitly]
        public ForEachTargetCalculation()
        {
        }

        /// <summary>
        /// Called with no argument, this also leaves IsSquential false, just like the parameterless
        /// constructor.
        /// </summary>
        public ForEachTargetCalculation(bool isSequential = false)
        {
            IsSquential = isSequential;
        }

        public bool IsSquential { get; set; }

        public AnEntityCalculation InnerCalculation { get; set; }

        /// <summary>
        /// Reads InnerCalculation directly, so it must be set before tooltips are requested.
        /// </summary>
        [fsIgnore]
        public override IEnumerable<ITooltipRelevantCalculation> TooltipRelevantCalculations
        {
            get { return InnerCalculation.TooltipRelevantCalculations; }
        }

        IEnumerator<IEntityCalculation> IEnumerable<IEntityCalculation>.GetEnumerator()
        {
            throw new System.NotImplementedException("Not implemented on purpose!");
        }

        /// <summary>
        /// Walks the whole inner tree depth first through DetermineRequiredContextEntries, not only
        /// the top node.
        /// </summary>
        public IEnumerator<IRequiredContextEntries> GetEnumerator()
        {
           return InnerCalculation.DetermineRequiredContextEntries();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            ICalculationResultQueueBuilder sequentialResultsBuilder = null;
            // The pushed builder is seeded with the activity source and receives the results of
            // every target run in the loop below.
            if (IsSquential)
            {
                sequentialResultsBuilder = new SequentialCalculationResultQueueBuilder(activityContext.Source);
                activityContext.PushBuilder(sequentialResultsBuilder);
            }

            foreach (var target in activityContext.TargetWorkspaces)
            {
                //apply inner calculation for specific target but retain current workspace information
                InnerCalculation.ApplyTo(new EntityCalculationParameters(target.Key, activityContext));
            }

            // The builder is built before the pop, and the result is added to whichever builder
            // ResultBuilder returns once this one is popped, so the whole batch arrives there as
            // one entry.
            if (IsSquential)
            {
                var result = sequentialResultsBuilder.Build();
                activityContext.PopBuilder();
                activityContext.ResultBuilder.AddSourceResult(result);
            }
        }

        /// <summary>
        /// The first Add stores the calculation as it is. A later Add appends to an existing
        /// CombinedEntityCalculation, ignoring null, or wraps the current and the new calculation
        /// in a new one. Example: Add(A) gives A, Add(B) gives Combined[A, B], and Add(C) gives
        /// Combined[A, B, C].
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
                    if (entityCalculation != null)
                    {
                        combinedCalculation.Add(entityCalculation);
                    }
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
