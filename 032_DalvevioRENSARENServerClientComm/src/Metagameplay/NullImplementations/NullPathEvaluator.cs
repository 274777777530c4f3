/*
 * Evaluates every path as EvaluatedPath.Empty with no interruption, and ignores requests to move
 * an entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using global::RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations {

	public class NullPathEvaluator : IPathEvaluator {

		/// <summary>
		/// pathWasInterrupted is set before returning, as every out parameter must be.
		/// </summary>
		public EvaluatedPath EvaluatePath(Entity entity, IPathResult path, out bool pathWasInterrupted) {
			pathWasInterrupted = false;
			return EvaluatedPath.Empty;
		}

		public void MoveEntity(Entity entity, IntVector2D targetPosition, bool includeVisuals = true) { }

	}

}
