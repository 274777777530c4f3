using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    /// <summary>
    /// This effect holds the data that represents an agent's fall down.
    /// </summary>
    public class FallDownEffectFeedback : AnEffectFeedback
    {
        /// <summary>
        /// The name passed to the base is the effect's identifier and must match what the
        /// visualizer expects for a fall.
        /// </summary>
        public FallDownEffectFeedback()
            : base("FallingDown")
        {
        }

        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
