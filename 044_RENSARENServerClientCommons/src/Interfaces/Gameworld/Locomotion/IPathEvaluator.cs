/*
 * Evaluates a sequence of cells as a path for an agent, starting from its position component.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
	public interface IPathEvaluator
	{
		EvaluatedPath EvaluatePath(IPositionComponent positionComponent, IEnumerable<IntVector2D> path, Agent agent);
	}
}
