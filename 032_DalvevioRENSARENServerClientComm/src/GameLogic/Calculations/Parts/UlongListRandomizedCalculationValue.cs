/*
 * Picks one of the configured Values through the random source's SelectRandomItem. Each call may
 * return a different entry; for a fixed value, UlongStaticCalculationValue fills the same role.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts
{
    public class UlongListRandomizedCalculationValue : ICalculationValue<ulong>
    {
        public ulong[] Values { get; set; }

        [UsedImplicitly]
        public UlongListRandomizedCalculationValue()
        {
            
        }

	    public ulong CalculateValue(IRandomNumberGenerator random)
	    {
		    return random.SelectRandomItem(Values);
		}

    }
}
