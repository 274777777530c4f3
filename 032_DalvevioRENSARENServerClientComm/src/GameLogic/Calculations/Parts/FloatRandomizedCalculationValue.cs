/*
 * Produces a float between From and To, chosen in whole steps through the given random source.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts
{
    public class FloatRandomizedCalculationValue : ICalculationValue<float>
    {
        public float From { get; set; }

        public float To { get; set; }

        [UsedImplicitly]
        public FloatRandomizedCalculationValue()
        {
            
        }

	    public float CalculateValue(IRandomNumberGenerator random)
	    {
		    var toAdd = To - From;
		    // Example with From=1 and To=3: toAdd is 2, and draw*3 floors to 0, 1 or 2. Min caps
		    // the step at 2, so the result is 1, 2 or 3. Fractional ranges still move in steps of
		    // one.
		    return From + Convert.ToSingle(Math.Min(Math.Floor(random.GetRandomDouble()*(toAdd + 1)), toAdd));
		}

    }
}
