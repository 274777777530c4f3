/*
 * Exposes the CellCoverType found by a line-of-sight check.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result
{
    public interface ILineOfSightResult
    {
        CellCoverType CoverType { get; }
    }
}
