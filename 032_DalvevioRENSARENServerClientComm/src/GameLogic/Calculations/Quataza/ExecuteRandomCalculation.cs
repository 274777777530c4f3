/*
 * Picks one candidate calculation by weight and applies it to the same parameters. Candidates can
 * be filled with collection-initializer syntax: the class implements IEnumerable and offers two
 * Add overloads, which C# requires for that syntax.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using FullSerializer;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    [fsIgnoreIEnumberable]
    public class ExecuteRandomCalculation : AnEntityCalculation, IEnumerable<ExecuteRandomCalculationCandiate> {
        public List<ExecuteRandomCalculationCandiate> Candidates { get; set; } = new List<ExecuteRandomCalculationCandiate>();

        [UsedImplicitly]
        public ExecuteRandomCalculation() {
        }

        public IEnumerator<ExecuteRandomCalculationCandiate> GetEnumerator() {

            return Candidates.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public override void ApplyTo(EntityCalculationParameters parameters) {
            var randomNumberGenerator = parameters.RandomNumberGenerator;

            // A null list is logged and applies nothing. An empty list still goes to the weighted
            // selection.
            if (Candidates == null) {
                Logger.Default.Error(
                    "TargetExecuteRandomCalculation(Entity: '{0}') Entity doesn't have random candidates");
                return;
            }

            // Each candidate becomes a weighted item pairing its calculation with its weight. With
            // weights 1 and 3, the generator is asked to choose between them in that weighting.
            var candidateItems = (from p in Candidates select p.ToWeightedItem()).ToList();
            var selected = randomNumberGenerator.SelectRandomItemFromWeightedList( candidateItems);
            // If the generator returns null, no calculation is applied.
            selected?.ApplyTo(parameters);
        }

        public void Add(ExecuteRandomCalculationCandiate candiate) {
            Candidates.Add(candiate);
        }

        public void Add(float weight, AnEntityCalculation calculation) {
            Candidates.Add(new ExecuteRandomCalculationCandiate { Calculation = calculation, Weight = weight });
        }
    }

    public class ExecuteRandomCalculationCandiate {
        public float Weight { get; set; }
        public AnEntityCalculation Calculation { get; set; }

        /// <summary>
        /// Wraps the calculation and its weight for the random generator's weighted selection.
        /// </summary>
        public IWeightedItem<AnEntityCalculation> ToWeightedItem() {
            return new WeightedItem<AnEntityCalculation>(this.Calculation, Weight);
        }
    }
}
