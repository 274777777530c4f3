/*
 * Yields a sequence of PathCheck values between two integer grid positions.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Detection
{
    public interface ILineOfSightArea
    {
        IEnumerable<PathCheck> GetPossiblePaths(IntVector2D from, IntVector2D to);
    }
}
