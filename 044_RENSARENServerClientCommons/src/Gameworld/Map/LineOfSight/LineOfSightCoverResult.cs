/*
 * Pairs two cover results for the same two positions, one measured from each end. DetectCover
 * fills CoverAtSource with the from-to detection and CoverAtTarget with the to-from one.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map.LineOfSight;

namespace RENSAREN.ServerClientCommons.Gameworld.Map.LineOfSight
{
    public class LineOfSightCoverResult : ILineOfSightCoverResult
    {
        public ILineOfSightResult CoverAtSource { get; private set; }

        public ILineOfSightResult CoverAtTarget { get; private set; }

        public LineOfSightCoverResult(ILineOfSightResult coverAtSource, ILineOfSightResult coverAtTarget)
        {
            CoverAtSource = coverAtSource;
            CoverAtTarget = coverAtTarget;
        }
    }
}
