using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    /// <summary>
    /// This effect feedback represents an agent being squashed.
    /// </summary>
    public class SquashEffectFeedback : AnEffectFeedback
    {
        /// <summary>
        /// Uses the base's parameterless constructor, so no effect name is passed as in the fall
        /// and heal effects.
        /// </summary>
        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
