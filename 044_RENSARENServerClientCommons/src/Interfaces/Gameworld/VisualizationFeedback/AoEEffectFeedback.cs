/*
 * Records the id of the agent summoned by a finished area effect, so feedback consumers can react
 * to it. Equality and hashing use that id alone and ignore the hint handed to the base class.
 * Visitors reach the object through AcceptBattleStateVisistor.
 */
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    /// <summary>
    /// This feedback is generated when an AoE summoning effect is finished.
    ///
    /// Feedback is generated both for client and server AoEs
    /// </summary>
    public class AoEEffectFeedback : AnEffectFeedback
    {
        /// <summary>
        /// The agent id of the AoE monster
        /// </summary>
        public int AgentId { get; private set; }

        public AoEEffectFeedback(int agentId)
        {
            AgentId = agentId;
        }

        public AoEEffectFeedback(int agentId, string hint) : base(hint)
        {
            AgentId = agentId;
        }

        #region Equality members

        public bool Equals(AoEEffectFeedback other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.AgentId == AgentId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means an instance of a derived class never equals an
            // AoEEffectFeedback, even with the same id.
            if (obj.GetType() != typeof (AoEEffectFeedback)) return false;
            return Equals((AoEEffectFeedback) obj);
        }

        public override int GetHashCode()
        {
            // The hash is the id itself, which matches Equals comparing only AgentId; id 7 hashes
            // to 7.
            return AgentId;
        }

        public static bool operator ==(AoEEffectFeedback left, AoEEffectFeedback right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal, and
            // otherwise calls the virtual Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=(AoEEffectFeedback left, AoEEffectFeedback right)
        {
            return !Equals(left, right);
        }

        #endregion

        public override string ToString()
        {
            return string.Format("AoEEffectFeedback for agent {0}", AgentId);
        }

        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
            // Passing this selects the visitor's Visit overload for this concrete type.
            visitor.Visit(this);
        }
    }
}
