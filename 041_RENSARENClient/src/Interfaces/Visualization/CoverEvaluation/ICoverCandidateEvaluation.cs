/*
 * Works on integer grid cells: it lists the cover candidates around a position and the free cover
 * sides for a position and a direction.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.Visualization.CoverEvaluation
{
    public interface ICoverCandidateEvaluation
    {
        IEnumerable<IntVector2D> GetCoverResultCandidates(IntVector2D position);
        IEnumerable<IntVector2D> GetCoverFreeSides(IntVector2D position, IntVector2D direction);
    }
}
