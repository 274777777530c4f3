/*
 * Places an agent on the map at a reachable cell near a requested target position. Candidate start
 * positions are tried in order of horizontal distance from the target. For each one, the map
 * builds a path to the target limited by the movement range, and the first path with more than one
 * entry supplies the spawn cell at its index 1. If no candidate qualifies, the agent is placed on
 * the target itself. Placing an agent adds its position component, registers it with the grid cell
 * assigner, then raises a movement trigger event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Spawning;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Trigger.Events;

namespace RENSAREN.ServerClientCommons.Gameworld.Spawning
{
	public class SpawnSystem : ISpawnSystem
	{
        private readonly IMapRepresentation mMapRepresentation;
        private readonly ITriggerSystem mTriggerSystem;
        private readonly IEntitySystem mEntitySystem;
        private readonly IAgentGridCellAssigner mGridCellAssigner;

		public SpawnSystem(IMapRepresentation mapRepresentation, ITriggerSystem triggerSystem, IEntitySystem entitySystem, IAgentGridCellAssigner gridCellAssigner)
		{
            mMapRepresentation = mapRepresentation;
            mTriggerSystem = triggerSystem;
            mEntitySystem = entitySystem;
            mGridCellAssigner = gridCellAssigner;
		}

		public void SpawnAgentOntoMap(Agent agent, IntVector2D targetPosition, IntVector2D viewDirection, int movementRange, IEnumerable<IntVector2D> startPositions)
		{
			// Sorting uses only the absolute X difference. For example, with target X=5, a start
			// at X=3 (distance 2) is tried before one at X=9 (distance 4). Y is ignored.
			foreach (var startPosition in startPositions.OrderByAotCompatible(p => Math.Abs(p.X - targetPosition.X)))
            {
                // The path is materialised once so that the Count and ElementAt calls below walk
                // the same list rather than enumerating GetPath again.
                var path = mMapRepresentation.GetPath(startPosition, targetPosition, movementRange).ToList();
                if (PositionIsOnSpawnableGridPosition(path))
                {
                    SetPosition(agent, FirstSpawnableGridPosition(path), viewDirection);
                    return;
                }
            }

            // This fallback is reached when startPositions is empty or every path had fewer than
            // two entries.
            SetPosition(agent, targetPosition, viewDirection);
		}

        private void SetPosition(Agent agent, IntVector2D targetPosition, IntVector2D viewDirection)
        {
            mEntitySystem.AddComponent(agent, new PositionComponent(targetPosition, viewDirection));
            mGridCellAssigner.AddAgent(agent);
            mTriggerSystem.UpdateTrigger(new MovementTriggerEvent(agent.Id, targetPosition));
        }

        private static bool PositionIsOnSpawnableGridPosition(IEnumerable<IntVector2D> path)
        {
            // A path with 0 or 1 entries is rejected, which keeps the index-1 read in
            // FirstSpawnableGridPosition within range.
            return path.Count() > 1;
        }

        private static IntVector2D FirstSpawnableGridPosition(IEnumerable<IntVector2D> path)
        {
            return path.ElementAt(1);
        }
	}
}
