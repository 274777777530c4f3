/*
 * Reports the aether spent by an agent along with the amount left, and passes a fixed name to the
 * base feedback.
 */
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public class ConsumeAetherEffectFeedback : AnEffectFeedback
    {

        public int ConsumedRage { get; private set; }
        public int CurrentRage { get; private set; }

        public ConsumeAetherEffectFeedback(float consumedRage, int currentRage) : base("ConsumeAether")
        {
            this.CurrentRage = currentRage;
            // The cast truncates toward zero, so a consumed amount of 2.9 is reported as 2.
            this.ConsumedRage = (int)consumedRage;
        }

        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
