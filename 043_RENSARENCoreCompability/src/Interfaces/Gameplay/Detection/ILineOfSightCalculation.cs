/*
 * Runs a line-of-sight pass between two grid positions, taking a result calculation object as
 * input and returning an ILineOfSightResult.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Detection
{
    public interface ILineOfSightCalculation
    {
        ILineOfSightResult Execute(IntVector2D @from, IntVector2D to,
            ILineOfSightResultCalculation result);
    }
}
