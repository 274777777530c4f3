/*
 * Answers visibility and cover queries by delegating to two injected detectors. ExistsLineOfSight
 * counts any result short of FullCover as visible. DetectCover runs the cover detector once in
 * each direction, because the cover each end gets can differ.
 */
using RENSAREN.Core.Compability.Gameplay.Detection;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map.LineOfSight;

namespace RENSAREN.ServerClientCommons.Gameworld.Map.LineOfSight
{
    public class LineOfSightDetectionSystem : ILineOfSightDetectionSystem
    {
        private readonly ILineOfSightDetection mAreaLoSDetecion;
        private readonly ILineOfSightDetection mCoverDetection;

        public LineOfSightDetectionSystem(ILineOfSightDetection areaLoSDetecion, ILineOfSightDetection coverDetection)
        {
            mAreaLoSDetecion = areaLoSDetecion;
            mCoverDetection = coverDetection;
        }

        public bool ExistsLineOfSight(IntVector2D from, IntVector2D to)
        {
            return CalculateLineOfSight(from, to).CoverType != CellCoverType.FullCover;
        }

        private ILineOfSightComplexResult CalculateLineOfSight(IntVector2D from, IntVector2D to)
        {
            var losDetectionResult = mAreaLoSDetecion.Detect(from, to);

            // A result that is not already complex gets wrapped so callers can still read
            // CoverType. A wrapped result always reports no agents.
            return losDetectionResult as ILineOfSightComplexResult ?? new WrappedResult(losDetectionResult);
        }

        public ILineOfSightCoverResult DetectCover(IntVector2D from, IntVector2D to)
        {
            // The from-to detection fills the source side and the to-from detection fills the
            // target side.
            return new LineOfSightCoverResult(mCoverDetection.Detect(from, to),
                                              mCoverDetection.Detect(to, from));
        }
    }
}
