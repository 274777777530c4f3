using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    /// <summary>
    /// This effect holds the data that represents an agent receiving aether.
    /// </summary>
    public class ReceivedAetherEffectFeedback : AnEffectFeedback
    {
        /// <summary>
        /// The amount of aether received for the effect.
        /// </summary>
        public int AetherReceived { get; private set; }

        /// <summary>
        /// The source the aether came from.
        /// </summary>
        public int? AeatherSourceId { get; private set; }

        /// <summary>
        /// The aether of the player after receiving the aether.
        /// </summary>
        public int CurrentAether { get; private set; }

        /// <summary>
        /// What circumstances the transfer took place in.
        /// </summary>
        public AetherContext Context { get; private set; }

        /// <summary>
        /// Creates an new instance of this class.
        /// </summary>
        /// <param name="aetherReceived">The aether received.</param>
        /// <param name="currentAether">the current aether of the player.</param>
        /// <param name="context">The context the aether was received.</param>
        public ReceivedAetherEffectFeedback(
            int aetherReceived,
            int currentAether,
            AetherContext context) : base("ReceiveAether")
        {
            // AeatherSourceId is never set here, so it stays null for every instance this
            // constructor builds.
            AetherReceived = aetherReceived;
            // Unlike health in the heal effect, this is the value after receipt; with 10 received
            // and 40 current, the amount before was 30.
            CurrentAether = currentAether;
            Context = context;
        }

        /// <summary>
        /// The visitor needs a Visit overload for ReceivedAetherEffectFeedback.
        /// </summary>
        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
