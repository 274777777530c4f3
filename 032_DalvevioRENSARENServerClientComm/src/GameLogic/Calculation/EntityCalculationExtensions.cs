using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation
{
    public static class EntityCalculationExtensions
    {
        /// <summary>
        /// Walks the calculation tree depth first, yielding this node if it needs context entries,
        /// then every nested node. Only children exposed as IEnumerable&lt;IEntityCalculation&gt;
        /// are visited.
        /// </summary>
        public static IEnumerator<IRequiredContextEntries> DetermineRequiredContextEntries(this IEntityCalculation entityCalculation)
        {
            var requiredCalculation = entityCalculation as IRequiredContextEntries;
            if (requiredCalculation != null)
                yield return requiredCalculation;

            var combinedCalculation = entityCalculation as IEnumerable<IEntityCalculation>;
            if (combinedCalculation != null)
            {
                foreach (var innerCalculation in combinedCalculation)
                {
                    // Nested combinations are followed to any depth.
                    var innerCalculations = innerCalculation.DetermineRequiredContextEntries();
                    while (innerCalculations.MoveNext())
                        yield return innerCalculations.Current;
                }
            }
        }
    }
}
