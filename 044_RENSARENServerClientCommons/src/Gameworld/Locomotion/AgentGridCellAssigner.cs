/*
 * Keeps the runtime grid cells' Entity references in step with where agents are. Each operation
 * fetches the agent's position component from the entity system and then claims or clears the grid
 * cells under that component's blocked positions. Positions that fall off the grid are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class AgentGridCellAssigner : IAgentGridCellAssigner
    {
        private readonly IRuntimeGrid mGrid;
        private readonly IEntitySystem mEntitySystem;

        public AgentGridCellAssigner(IRuntimeGrid grid, IEntitySystem entitySystem)
		{
			this.mGrid = grid;
		    this.mEntitySystem = entitySystem;
		}

		public void AddAgent(Agent agent)
        {
            var positionComponent = this.mEntitySystem.GetComponent<IPositionComponent>(agent);
            this.GetBlockedGridCells(positionComponent).Apply(c => c.Entity = agent);
		}

		public void MoveAgentTo(Agent agent, IntVector2D position)
		{
            var positionComponent = this.mEntitySystem.GetComponent<IPositionComponent>(agent);
            // Before the update, clears only the cells this agent still holds, so a cell another
            // agent has claimed keeps that agent. The claim afterwards overwrites whatever each
            // new cell holds.
            this.GetBlockedGridCells(positionComponent).Apply(c => { if(c.Entity == agent) c.Entity = null; });
            positionComponent.Update(position);
            this.GetBlockedGridCells(positionComponent).Apply(c => c.Entity = agent);
		}

		public void RemoveAgent(Agent agent)
        {
            var positionComponent = this.mEntitySystem.GetComponent<IPositionComponent>(agent);
            // Unlike the move, this clears every covered cell, whichever entity it holds.
            this.GetBlockedGridCells(positionComponent).Apply(c => c.Entity = null);
		}

        private IEnumerable<IRuntimeGridCell> GetBlockedGridCells(IPositionComponent positionComponent)
        {
            // The LINQ query is deferred, so it reads the blocked positions whenever it is
            // enumerated, not when this method is called.
            return positionComponent.BlockedGridPositions.Where(p => mGrid.IsPositionOnGrid(p)).Select(p => mGrid[p]);
        }
    }
}
