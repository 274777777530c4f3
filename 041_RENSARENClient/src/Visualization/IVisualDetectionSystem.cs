/*
 * Detection state fed by perception change arrays, per-entity field-of-view results, entity
 * positions and an always-visible flag. It answers how many own entities see a given entity and
 * whether any own entity has field of view at a cell.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization
{
	public interface IVisualDetectionSystem
	{
		void Update( PerceptionChanges[] perceptionChanges );
		int OwnEntitiesThatSee(Entity entity);
		void Update(Entity entity, FovResult fovResult);
		bool HasOwnEntitiesWithFieldOfViewAt(IntVector2D position);
		void UpdateEntityPosition(Entity entity, IntVector2D targetPosition);
		void UpdateAlwaysVisible(Entity entity, bool isAlwaysVisible);
	}
}
