/*
 * Runs a list of inner calculations several times and packs each pass into a queue that becomes
 * one source result. ApplyTo evaluates MaxIterations once, can store that count in the workspace,
 * then takes the serial or the parallel path. In each iteration, both paths push a fresh result
 * builder, set CurrentIteration, run every inner calculation, enqueue the built results and pop
 * the builder again. The two paths differ only in whether they fill a CalculationResultQueue or a
 * ParallelResultQueue.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SourceForCalculation : ASourceCalculation
    {
        #region Properties

        /// <summary>
        /// When there's a break before executing all iterations, this setting determines 
        /// if the break should only affect the execution sequence when the break happened or 
        /// should also affect the data of already calculated executions.
        /// </summary>
        public bool BreakOnlyAffectsFor { get; set; }
        /// <summary>
        /// Chooses ParallelResultQueue over CalculationResultQueue; in both cases the inner
        /// calculations are still run one after another here.
        /// </summary>
        public bool ExecuteParallel { get; set; }
        /// <summary>
        /// Evaluated once per ApplyTo against the activity parameters; a value of zero or less runs
        /// no iteration but still adds an empty queue.
        /// </summary>
        public ACalculationExpression<int, ICalculationParameters> MaxIterations { get; set; }
        public bool WriteIterationsToWorkspace { get; set; }

        public List<Dalvevio.GameLogic.Calculations.ICalculation<ActivityParameters>> InnerCalculations { get; set; } = new List<Dalvevio.GameLogic.Calculations.ICalculation<ActivityParameters>>();

        #endregion

        #region Construction

        [UsedImplicitly]
        public SourceForCalculation()
        {
        }

        #endregion

        #region ASourceCalculation

        public override void ApplyTo(ActivityParameters parameters)
        {
            int iterations = MaxIterations.Evaluate(parameters);

            if(WriteIterationsToWorkspace)
            {
                // The count is stored before any iteration runs, so inner calculations can read it
                // from the workspace.
                parameters.SourceWorkspace.Iterations = iterations;
            }

            if(ExecuteParallel)
            {
                ApplyToParallel(iterations, parameters);
            }
            else
            {
                ApplyToSerial(iterations, parameters);
            }

        }

        #endregion

        #region Methods

        private void ApplyToSerial(int iterations, ActivityParameters parameters)
        {
            // The queue flag is the inverse of BreakOnlyAffectsFor: with BreakOnlyAffectsFor false
            // the queue gets true, and with it true the queue gets false.
            CalculationResultQueue calculationResultQueue = new CalculationResultQueue(!BreakOnlyAffectsFor);

            for (int currentIteration = 0; currentIteration < iterations; currentIteration++)
            {
                // A separate builder per iteration keeps each pass's results apart; with 3
                // iterations the queue gets 3 entries.
                var builder = new CalculationResultQueueBuilder(parameters.Source);

                parameters.PushBuilder(builder);
                // Set after the push and before the inner loop, so every inner calculation sees
                // the 0-based index, 0, 1 and 2 for three iterations; the value is left at the
                // last index after the loop.
                parameters.CurrentIteration = currentIteration;

                foreach (var calculation in InnerCalculations)
                {
                    // The inner calculations run in list order and write into the builder pushed
                    // above.
                    calculation.ApplyTo(parameters);
                }

                calculationResultQueue.Enqueue(parameters.Source, builder.Build());

                // Popping restores the previous builder, so the final AddSourceResult goes to the
                // caller's builder and not to the last iteration's builder.
                parameters.PopBuilder();
            }

            parameters.ResultBuilder.AddSourceResult(calculationResultQueue);
        }

        private void ApplyToParallel(int iterations, ActivityParameters parameters)
        {
            // Uses the same flag inversion as the serial path; only the queue type differs.
            ParallelResultQueue parallelResultQueue = new ParallelResultQueue(!BreakOnlyAffectsFor);

            for (int currentIteration = 0; currentIteration < iterations; currentIteration++)
            {
                var builder = new CalculationResultQueueBuilder(parameters.Source);

                parameters.PushBuilder(builder);
                parameters.CurrentIteration = currentIteration;

                foreach (var calculation in InnerCalculations)
                {
                    calculation.ApplyTo(parameters);
                }

                parallelResultQueue.Enqueue(parameters.Source, builder.Build());

                parameters.PopBuilder();
            }

            // The whole parallel queue is added as one source result to the restored outer
            // builder.
            parameters.ResultBuilder.AddSourceResult(parallelResultQueue);
        }

        #endregion
    }
}
