/*
 * Holds what a unit may still do this turn and derives whether it can still move.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public class ActionScope
    {
        public int RemainingStandardActions { get; private set; }
        public int RemainingMovementActions { get; private set; }
        public int MovementRange { get; private set; }
        public int EffectiveMovementActions { get; private set; }

        public ActionScope(int remainingStandardActions, int remainingMovementActions, int movementRange)
        {
            this.RemainingStandardActions = remainingStandardActions;
            this.RemainingMovementActions = remainingMovementActions;
            this.MovementRange = movementRange;
            
            // Standard actions count toward movement. For example, 1 standard and 2 movement
            // actions give 3 effective movement actions, so AreMovementActionsLeft stays true when
            // only standard actions remain.
            var addedActions = remainingStandardActions + remainingMovementActions;

            this.EffectiveMovementActions = addedActions;
        }

        public bool AreMovementActionsLeft
        {
            get { return EffectiveMovementActions > 0; }
        }

        public bool AreAnyActionsLeft
        {
            // Checks the two counts separately rather than their sum, so a negative count on one
            // side cannot cancel a positive one on the other.
            get { return RemainingStandardActions > 0 || RemainingMovementActions > 0; }
        }
    }
}
