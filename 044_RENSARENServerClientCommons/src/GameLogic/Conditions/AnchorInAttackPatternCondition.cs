/*
 * Passes an activity when its target position is one of the cells that the attack-pattern
 * precalculation placed in the workspace.
 */
using Dalvevio.Core.Compatibility;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions {
    
    
    public class AnchorInAttackPatternCondition : ICondition<ActivityParameters> {
        
        /// <summary>
        /// Linear scan using IntVector2D equality; an empty set never matches.
        /// </summary>
        private static bool AnchorInTemplate(IntVector2D targetPosition, IEnumerable<IntVector2D> attackablePositions) {
            foreach (IntVector2D activationPosition in attackablePositions) {
                if ((targetPosition == activationPosition)) {
                    return true;
                }
            }
            return false;
        }
        
        public bool IsFulfilledBy(ActivityParameters testee) {
            // The set is read from the workspace, so the precalculation must run before this
            // condition to put it there.
            CellPositionSet cellPositionSetComponent = testee.Workspace.SingleComponent<CellPositionSet>();
            return AnchorInTemplate(testee.TargetPosition, cellPositionSetComponent);
        }
    }
}
