/*
 * Moves an entity through the locomotion system to its current grid position plus a stored offset,
 * and produces no visualization.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class MoveEntityCalculationResult : ICalculationResult
    {
        private readonly Entity mEntity;
        private readonly IntVector2D mPositionOffset;

        public MoveEntityCalculationResult(Entity entity, IntVector2D positionOffset)
        {
            mEntity = entity;
            mPositionOffset = positionOffset;
        }

        public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The offset is added to the position at the time the result is applied, not when it
            // is created; an entity at (4,7) with offset (1,-1) moves to (5,6).
            var mappedTarget = mEntity.GetAgentGridPosition() + mPositionOffset;
            gameworldInstance.LocomotionSystem.MoveEntity(mEntity, mappedTarget, false);

            return LogicStateResult.Continue;
        }

        public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // Returns null, so no visual item goes with the move.
            return null;
        }
    }
}
