/*
 * Runs a list of inner calculations repeatedly, with the count coming from the MaxIterations
 * expression, evaluated once against the parameters. In serial mode every inner calculation writes
 * into the current result builder. In parallel mode each iteration gets its own builder, and the
 * built queues of all iterations are collected into a ParallelResultQueue that is added as a
 * single source result.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class TargetForCalculation : AnEntityCalculation
    {
        public bool ExecuteParallel { get; set; }
        public List<ICalculation<EntityCalculationParameters>> InnerCalculations { get; set; } = new List<ICalculation<EntityCalculationParameters>>();
        public ACalculationExpression<int, EntityCalculationParameters> MaxIterations { get; set; } 
        
        [UsedImplicitly]
        public TargetForCalculation()
        {
        }

        public override void ApplyTo(EntityCalculationParameters parameters)
        {
            int iterations = MaxIterations.Evaluate(parameters);
            if (ExecuteParallel)
            {
                ApplyToParallel(iterations, parameters);
            }
            else
            {
                ApplyToSerial(iterations, parameters);
            }
        }

        void ApplyToSerial(int iterations, EntityCalculationParameters parameters)
        {
            for (int i = 0; i < iterations; i++)
            {
                // Inner calculations see the iteration index; for example, 3 iterations run them
                // with CurrentIteration 0, 1 and 2, in list order each time. Zero or negative
                // counts run nothing.
                parameters.CurrentIteration = i;
                foreach (var innerCalculation in InnerCalculations)
                {
                    innerCalculation.ApplyTo(parameters);
                }
            }
        }

        void ApplyToParallel(int iterations, EntityCalculationParameters parameters)
        {
            var queue = new ParallelResultQueue();

            for (int i = 0; i < iterations; i++)
            {
                var innerBuilder = new CalculationResultQueueBuilder(parameters.Source);
                // Pushing before the inner calculations run routes their results into
                // innerBuilder. PopBuilder must follow, so that the outer builder is back in place
                // for the next iteration and for the final AddSourceResult.
                parameters.PushBuilder(innerBuilder);
                parameters.CurrentIteration = i;
                foreach (var innerCalculation in InnerCalculations)
                {
                    innerCalculation.ApplyTo(parameters);
                }
                queue.Enqueue(parameters.Source, innerBuilder.Build());
                parameters.PopBuilder();
            }

            parameters.ResultBuilder.AddSourceResult(queue);
        }
    }
}
