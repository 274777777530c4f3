/*
 * Creates an ILineOfSightResultCalculation for a given target grid position.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result
{
    public interface ILineOfSightResultCalculationFactory
    {
        ILineOfSightResultCalculation Create(IntVector2D to);
    }
}
