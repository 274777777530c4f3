/*
 * Tests line of sight between two cells and reports the cover at each end.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map.LineOfSight
{
	public interface ILineOfSightDetectionSystem
	{
		bool ExistsLineOfSight(IntVector2D from, IntVector2D to);
		ILineOfSightCoverResult DetectCover(IntVector2D from, IntVector2D to);
	}
}
