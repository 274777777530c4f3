/*
 * Passes an activity when any cell the target occupies lies in the workspace's CellPositionSet, so
 * a target spanning several cells counts as hit if one of its blocked cells is covered.
 */
using Dalvevio.Core.Compatibility;
using System.Linq;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions {
    public class DefenderInAttackPatternCondition : ICondition<ActivityParameters> {
        
        /// <summary>
        /// A null position component yields false; otherwise the check stops at the first pattern
        /// cell that the defender blocks.
        /// </summary>
        private static bool DefenderInTemplate(IPositionComponent defender, IEnumerable<IntVector2D> attackablePositions) {
            return defender != null && attackablePositions.Any(pos => DefenderInAttackPatternCondition.IsDefenderOnPosition(pos, defender));
        }
        
        /// <summary>
        /// Tests against every blocked cell: a defender blocking (2,3) and (3,3) matches a set that
        /// holds only (3,3).
        /// </summary>
        private static bool IsDefenderOnPosition(IntVector2D position, IPositionComponent defenderPositionComponent) {
            return defenderPositionComponent.BlockedGridPositions.ContainsAotCompatible(position);
        }
        
        public bool IsFulfilledBy(ActivityParameters testee) {
            CellPositionSet cellPositionSetComponent = testee.Workspace.SingleComponent<CellPositionSet>();
            // The target id is cast to int to index the entity system, and the set again comes
            // from an earlier precalculation.
            Agent targetCharacter = testee.GameworldInstance.EntitySystem[((int)(testee.Target.Id))];
            IPositionComponent defender = testee.GameworldInstance.EntitySystem.GetComponent<IPositionComponent>(targetCharacter);
            return DefenderInTemplate(defender, cellPositionSetComponent);
        }
    }
}
