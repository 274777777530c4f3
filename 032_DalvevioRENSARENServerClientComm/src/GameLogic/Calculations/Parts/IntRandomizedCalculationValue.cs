/*
 * Produces an int from From to To inclusive, chosen through the given random source.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts
{
    public class IntRandomizedCalculationValue : ICalculationValue<int>
    {
        public int From { get; set; }

        public int To { get; set; }

        [UsedImplicitly]
        public IntRandomizedCalculationValue()
        {
            
        }

	    public int CalculateValue(IRandomNumberGenerator random)
	    {
		    var toAdd = To - From;
		    // Example with From=2 and To=5: toAdd is 3, and floor(draw*4) gives 0 to 3. Min caps
		    // the step at 3, so a draw at the top still yields To, and results run from 2 to 5.
		    return From + Math.Min(Convert.ToInt32(Math.Floor(random.GetRandomDouble()*(toAdd + 1))), toAdd);
		}

    }
}
