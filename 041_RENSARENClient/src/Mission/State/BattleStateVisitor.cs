/*
 * Serves as the IFeedbackVisitor whose overloads each feedback dispatches to. The health and
 * aether overloads write into the shared BattleTracker, while all the others only set Message.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.Client.Mission.State
{
    /// <summary>
    /// Applies effect feedbacks to the battle tracker: health and aether of the target agent. Made
    /// without a target it visits the gameworld's own feedbacks, which change no agent. Message
    /// describes the latest visit.
    /// </summary>
    public class BattleStateVisitor : IFeedbackVisitor
    {
        private readonly BattleTracker mBattle;
        private readonly ulong mPlayerID;
        /// <summary>
        /// Only the first constructor sets this field, so HasValue tells which constructor built
        /// the visitor.
        /// </summary>
        private readonly int? mTargetID;

        /// <summary>
        /// Any int target turns on the tracker updates, including 0.
        /// </summary>
        public BattleStateVisitor(BattleTracker battle, ulong playerID, int targetID)
        {
            mBattle = battle;
            mPlayerID = playerID;
            mTargetID = targetID;
        }

        /// <summary>
        /// mPlayerID stays 0 and mTargetID stays null, so every Visit takes the unchanged path.
        /// </summary>
        public BattleStateVisitor(BattleTracker battle)
        {
            mBattle = battle;
        }

        /// <summary>
        /// Null until the first Visit; each later visit overwrites it.
        /// </summary>
        public string Message { get; private set; }

        public void Visit(DamageEffectFeedback feedback)
        {
            if (!mTargetID.HasValue)
            {
                Unchanged(feedback);
                return;
            }
            // The tracker is given the absolute CurrentHealth from the feedback; DamageDone
            // appears only in the message.
            mBattle.SetHealth(mTargetID.Value, feedback.CurrentHealth);
            // For target 3 and player 7, with 12 damage and 40 health left, this reads: Agent 3 of
            // player 7 took 12 damage, 40 HP left.
            Message = string.Format("Agent {0} of player {1} took {2} damage, {3} HP left", mTargetID, mPlayerID, feedback.DamageDone, feedback.CurrentHealth);
        }

        public void Visit(HealEffectFeedback feedback)
        {
            if (!mTargetID.HasValue)
            {
                Unchanged(feedback);
                return;
            }
            mBattle.SetHealth(mTargetID.Value, feedback.CurrentHealth);
            Message = string.Format("Agent {0} of player {1} healed by {2}, {3} HP now", mTargetID, mPlayerID, feedback.HealedAmount, feedback.CurrentHealth);
        }

        public void Visit(ReceivedAetherEffectFeedback feedback)
        {
            if (!mTargetID.HasValue)
            {
                Unchanged(feedback);
                return;
            }
            // As with health, the absolute CurrentAether is stored, and AetherReceived is only
            // reported in the message.
            mBattle.SetAether(mTargetID.Value, feedback.CurrentAether);
            Message = string.Format("Agent {0} of player {1} received {2} aether, {3} now", mTargetID, mPlayerID, feedback.AetherReceived, feedback.CurrentAether);
        }

        public void Visit(ConsumeAetherEffectFeedback feedback)
        {
            if (!mTargetID.HasValue)
            {
                Unchanged(feedback);
                return;
            }
            // This feedback reports its values as CurrentRage and ConsumedRage; here they are
            // stored and shown as aether.
            mBattle.SetAether(mTargetID.Value, feedback.CurrentRage);
            Message = string.Format("Agent {0} of player {1} consumed {2} aether, {3} left", mTargetID, mPlayerID, feedback.ConsumedRage, feedback.CurrentRage);
        }

        // The feedbacks below show movement, tiles or effects but change no health or aether.
        public void Visit(ActionEffectFeedback feedback) { Unchanged(feedback); }
        public void Visit(AgentMoveEffectFeedback feedback) { Unchanged(feedback); }
        public void Visit(AoEEffectFeedback feedback) { Unchanged(feedback); }
        public void Visit(ActivateTileEffectFeedback feedback) { Unchanged(feedback); }
        public void Visit(AddedTileEffectFeedback feedback) { Unchanged(feedback); }
        public void Visit(CollisionEffectFeedback feedback) { Unchanged(feedback); }
        public void Visit(CoreAetherTransferEffectFeedback feedback) { Unchanged(feedback); }
        public void Visit(FallDownEffectFeedback feedback) { Unchanged(feedback); }
        public void Visit(SquashEffectFeedback feedback) { Unchanged(feedback); }

        private void Unchanged(AnEffectFeedback feedback)
        {
            // Uses the runtime type's name, so a fall feedback gives: FallDownEffectFeedback
            // leaves the battle state unchanged.
            Message = string.Format("{0} leaves the battle state unchanged", feedback.GetType().Name);
        }
    }
}
