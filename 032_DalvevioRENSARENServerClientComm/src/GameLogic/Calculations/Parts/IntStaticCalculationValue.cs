/*
 * Supplies a fixed int through the same ICalculationValue interface as the randomized int value,
 * so a constant can replace it. The random source is ignored.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts
{
    public class IntStaticCalculationValue : ICalculationValue<int>
    {
        public int Value { get; set; }

        [UsedImplicitly]
        public IntStaticCalculationValue()
        {
            
        }

        public int CalculateValue(IRandomNumberGenerator random)
        {
            return Value;
        }
    }
}
