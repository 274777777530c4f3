/*
 * Passes when the source stands adjacent to any tile occupied by the target. The target's
 * footprint comes from its tile occupation component, whose relative offsets are added to the
 * target's grid position.
 */
using System.Linq;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetIsInMeleeRangeCondition : AnEntityCondition
    {
        public TargetIsInMeleeRangeCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            EntitySystem entitySystem = context.EntitySystem;
            Entity sourceEntity = context.Source;
            if (this.InMeleeDistance(context.Target, sourceEntity, entitySystem))
            {
               return true;
            }

            return false;
        }

        private bool InMeleeDistance(Entity targetEntity, Entity sourceEntity, EntitySystem entitySystem)
        {
            if (
                sourceEntity.TryGetComponent(out IPositionComponent sourcePosComponent)
                && targetEntity.TryGetComponent(out TileOccupationComponent tileOccupationComponent)
            ) {
                IntVector2D sourcePosition = sourcePosComponent.GridPosition;

                // For a target at (4,4) with offsets (0,0) and (1,0), the occupied tiles are (4,4)
                // and (5,4), and a source at (6,4) is adjacent to the second one, so the check
                // passes.
                return tileOccupationComponent.Occupations.Any(t => (t.RelativePosition + targetEntity.GetAgentGridPosition()).IsAdjacent(sourcePosition));
            }

            // If either entity lacks its required component, the target counts as out of melee
            // range.
            return false;
        }

    }
}
