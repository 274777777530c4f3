/*
 * CheckPoint is called with grid positions and answers with a bool; Result exposes the
 * ILineOfSightResult.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result
{
    public interface ILineOfSightResultCalculation
    {
        bool CheckPoint(IntVector2D currentPosition);

        ILineOfSightResult Result { get; }
    }
}
