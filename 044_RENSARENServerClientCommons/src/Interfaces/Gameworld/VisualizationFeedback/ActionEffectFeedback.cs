namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    using global::RENSAREN.ServerClientCommons.Interfaces.GameLogic;

    /// <summary>
    /// Feedback that accompanies a action ending so the visual
    /// gameworld can know what actions are left
    /// </summary>
    public class ActionEffectFeedback : AnEffectFeedback
    {
        /// <summary>
        /// Gets the standard actions left.
        /// </summary>
        public int RemainingStandardActions { get; private set; }

        /// <summary>
        /// Gets the movement actions left.
        /// </summary>
        public int RemainingMovementActions { get; private set; }

        public int MovementRange { get; private set; }

        /// <summary>
        /// The float counts are truncated toward zero when stored. For example, 2.7 remaining
        /// actions becomes 2 and a range of 4.9 becomes 4.
        /// </summary>
        public ActionEffectFeedback(
            float remainingStandardActions, 
            float remainingMovementActions, 
            float movementRange)
        {
            this.RemainingMovementActions = (int)remainingMovementActions;
            this.RemainingStandardActions = (int)remainingStandardActions;
            this.MovementRange = (int)movementRange;
        }

        /// <summary>
        /// Double dispatch: the visitor's overload for this exact type is chosen.
        /// </summary>
        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
