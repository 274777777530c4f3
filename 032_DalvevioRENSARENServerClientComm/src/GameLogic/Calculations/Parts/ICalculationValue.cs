/*
 * Covariant contract for a value computed on demand, optionally randomized through the supplied
 * generator.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts
{
    public interface ICalculationValue<out T>
    {
        T CalculateValue(IRandomNumberGenerator random);
    }
}
