using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.Interfaces.Visualization.CoverEvaluation
{
    /// <summary>
    /// One side of a cover, given as the direction from the cover's cell to that side.
    /// </summary>
    public class CoverEvaluationCandidate
    {
        public IntVector2D Direction { get; private set; }

        public CoverEvaluationCandidate(IntVector2D direction)
        {
            Direction = direction;
        }
    }
}
