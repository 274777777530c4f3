/*
 * Single-call entry point: Detect takes two integer grid positions and returns an
 * ILineOfSightResult.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Detection
{
    public interface ILineOfSightDetection
    {
        ILineOfSightResult Detect(IntVector2D from, IntVector2D to);
    }
}
