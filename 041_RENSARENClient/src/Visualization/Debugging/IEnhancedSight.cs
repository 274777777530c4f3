/*
 * Debugging contract that gives the line-of-sight result between two entities and tests whether
 * another entity is in near sight of a detection component.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace RENSAREN.Client.Visualization.Debugging
{
	public interface IEnhancedSight
	{
		ILineOfSightResult GetResult( Entity source, Entity target );
		bool IsInNearSight( DetectionComponent detectionComponent, Entity other );
	}
}
