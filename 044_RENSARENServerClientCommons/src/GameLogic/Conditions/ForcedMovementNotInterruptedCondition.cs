/*
 * Holds only while the activity chain's shared workspace has no interrupted forced movement
 * recorded, so it fails once any step in the chain sets that flag.
 */
using Dalvevio.GameLogic.Parameters;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Conditions {
    public class ForcedMovementNotInterruptedCondition : ACondition {
        
        public ForcedMovementNotInterruptedCondition() : 
                base(917504UL) {
        }
        
        public override bool IsFulfilledBy(ActivityParameters context) {
            return context.ActivityChainWorkspace.InterruptedForceMovement == false;
        }
    }
}
