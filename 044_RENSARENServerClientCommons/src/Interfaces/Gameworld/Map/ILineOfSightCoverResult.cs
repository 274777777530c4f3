/*
 * Pairs two line-of-sight results, one for cover at the source and one for cover at the target.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map
{
	public interface ILineOfSightCoverResult
	{
		ILineOfSightResult CoverAtSource { get; }
		ILineOfSightResult CoverAtTarget { get; }

	}
}
