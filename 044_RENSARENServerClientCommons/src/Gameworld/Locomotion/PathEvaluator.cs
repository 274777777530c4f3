/*
 * Turns a grid path into world positions for an agent and reassigns the agent's grid cell at each
 * point along the way. A disabled agent gets an empty evaluated path and is not moved.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class PathEvaluator : IPathEvaluator
    {
        private readonly IEntitySystem mEntitySystem;
        private readonly IMapRepresentation mMapRepresentation;
        private readonly IAgentGridCellAssigner mAgentGridCellAssigner;

        public PathEvaluator(IEntitySystem entitySystem, IMapRepresentation mapRepresentation,
            IAgentGridCellAssigner agentGridCellAssigner)
        {
            mEntitySystem = entitySystem;
            mMapRepresentation = mapRepresentation;
            mAgentGridCellAssigner = agentGridCellAssigner;
        }

        public EvaluatedPath EvaluatePath(IPositionComponent positionComponent, IEnumerable<IntVector2D> path, Agent agent)
        {
            var evaluatedPathBuilder = new EvaluatedPathBuilder();
            
            var entitySystemBridgeComponent = mEntitySystem.GetComponent<IEntitySystemToGamelogicBridgeComponent>(agent);
            // Disabled agents return before any cell assignment, so their grid position stays
            // unchanged.
            if (entitySystemBridgeComponent.IsAgentDisabled)
                return evaluatedPathBuilder.BuildPath();

            foreach (var point in path)
            {
                // The agent is reassigned in path order, so afterwards it occupies the last point;
                // an empty path leaves it in place and yields an empty result.
                mAgentGridCellAssigner.MoveAgentTo(agent, point);
                evaluatedPathBuilder.Add(mMapRepresentation.GetWorldPosition(point));
            }

            return evaluatedPathBuilder.BuildPath();
        }
    }
}
