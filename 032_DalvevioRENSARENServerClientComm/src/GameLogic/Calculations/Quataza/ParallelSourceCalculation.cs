/*
 * Runs a list of inner source calculations and bundles their outputs into one ParallelResultQueue,
 * which is added as a single source result. Each inner calculation writes into its own fresh
 * CalculationResultQueueBuilder pushed onto the parameters, so its results are captured apart from
 * the others. The builder is popped afterwards. IEnumerable plus Add lets instances be filled with
 * collection initializer syntax.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Calculations;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ParallelSourceCalculation : ASourceCalculation, IEnumerable<ICalculation<ActivityParameters>>
    {
        public List<ICalculation<ActivityParameters>> InnerCalculations { get; set; } = new List<ICalculation<ActivityParameters>>();

        [UsedImplicitly]
        public ParallelSourceCalculation()
        {
        }

        public IEnumerator<ICalculation<ActivityParameters>> GetEnumerator()
        {
            return InnerCalculations.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override void ApplyTo(ActivityParameters parameters)
        {
            ApplyToParallel(parameters);
        }

        private void ApplyToParallel(ActivityParameters parameters)
        {
            var parallelResultQueue = new ParallelResultQueue(true);

            // Inner calculations are evaluated one after another in list order, and each built
            // queue is enqueued under the source.
            foreach (var innerCalculation in InnerCalculations)
            {
                var queueBuilder = new CalculationResultQueueBuilder( parameters.Source );
                parameters.PushBuilder(queueBuilder);

                innerCalculation.ApplyTo(parameters);

                parallelResultQueue.Enqueue(parameters.Source, queueBuilder.Build());
                parameters.PopBuilder();
            }

            parameters.ResultBuilder.AddSourceResult(parallelResultQueue);
        }

        /// <summary>
        /// Null entries are skipped, so a null in an initializer adds nothing to InnerCalculations.
        /// </summary>
        public void Add(ICalculation<ActivityParameters> calculation)
        {
            if (calculation == null)
            {
                return;
            }

            InnerCalculations.Add(calculation);
        }
    }
}
