/*
 * A line-of-sight result that also lists the agents found in the line of sight.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Detection.Result;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map.LineOfSight
{
	public interface ILineOfSightComplexResult : ILineOfSightResult
	{
		IEnumerable<Agent> AgentsInLineOfSight { get; }
	}
}
