/*
 * Supplies a fixed ulong through the same ICalculationValue interface as the list-based random
 * value, so a constant can replace it. The random source is ignored.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts
{
    public class UlongStaticCalculationValue : ICalculationValue<ulong>
    {
        public ulong Value { get; set; }

        [UsedImplicitly]
        public UlongStaticCalculationValue()
        {
            
        }

        public ulong CalculateValue(IRandomNumberGenerator random)
        {
            return Value;
        }
    }
}
