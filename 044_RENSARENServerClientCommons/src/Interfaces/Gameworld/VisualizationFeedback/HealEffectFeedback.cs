using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

    /// <summary>
    /// This effect holds the data that represents agents healing.
    /// </summary>
    public class HealEffectFeedback : AnEffectFeedback
    {
        /// <summary>
        /// The amount healed for the effect.
        /// </summary>
        public int HealedAmount { get; private set; }

        /// <summary>
        /// The current health before the change introduced by this effect.
        /// </summary>
        public int CurrentHealth { get; private set; }

        /// <summary>
        /// The context the healing took place in.
        /// </summary>
        public HealingContext Context { get; private set; }

        /// <summary>
        /// Creates an new instance of this class.
        /// </summary>
        /// <param name="healedAmount">The healed amount.</param>
        /// <param name="currentHealth">the current health.</param>
        /// <param name="context">The context.</param>
        public HealEffectFeedback(
            int healedAmount,
            int currentHealth,
            HealingContext context) : base("Healing")
        {
            // These values are set only here; the setters are private, so a heal record never
            // changes after it is built.
            Context = context;
            // For example, a healed amount of 30 with a current health of 50 means health rises to
            // 80 once this effect is applied.
            HealedAmount = healedAmount;
            CurrentHealth = currentHealth;
        }

        /// <summary>
        /// Dispatches on the static type, so the visitor must provide a Visit overload for
        /// HealEffectFeedback.
        /// </summary>
        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
