/*
 * Line-of-sight result carrying a cell's cover type, which is set once in the constructor and is
 * read-only from outside.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.ServerClientCommons.Gameworld.Map.LineOfSight
{
    public class CoverResult : ILineOfSightResult
    {
        public CoverResult(CellCoverType type)
        {
            CoverType = type;
        }

        public CellCoverType CoverType { get; private set; }
    }
}
