using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    /// <summary>
    /// This feedback is generated in the scope of an damage effect.
    /// Feedback is generated both for client and server damage effects
    /// </summary>
    public class DamageEffectFeedback : AnEffectFeedback
    {
        /// <summary>
        /// The damage done.
        /// </summary>
        public int DamageDone { get; private set; }

        /// <summary>
        /// the remaining health of the entity after taking the damage.
        /// </summary>
        public int CurrentHealth { get; private set; }

        /// <summary>
        /// This is the damage stream reason.
        /// </summary>
        public StatisticsDamageReason Reason { get; private set; }

        /// <summary>
        /// This damage context contains the statistics.
        /// </summary>
        public DamageContext Context { get; private set; }

        public DamageEffectFeedback(string visualizationHint, float damageDone, int currentHealth,
            StatisticsDamageReason reason, DamageContext context) : base(visualizationHint)
        {
            CurrentHealth = currentHealth;
            Reason = reason;
            Context = context;
            // The cast truncates toward zero: 12.9 becomes 12 and -3.7 becomes -3.
            DamageDone = (int)damageDone;
        }

        #region Equality members

        /// <summary>
        /// Equality uses DamageDone, CurrentHealth and Reason. Context and the hint are ignored, so
        /// feedbacks that differ only in statistics compare equal.
        /// </summary>
        public bool Equals(DamageEffectFeedback other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.DamageDone == DamageDone && other.CurrentHealth == CurrentHealth && Equals(other.Reason, Reason);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so a derived type never compares equal.
            if (obj.GetType() != typeof (DamageEffectFeedback)) return false;
            return Equals((DamageEffectFeedback) obj);
        }

        public override int GetHashCode()
        {
            // The multiplications wrap around on overflow instead of throwing, whatever the
            // project's overflow setting.
            unchecked
            {
                // This hashes the same three fields Equals compares, so equal instances share a
                // hash.
                int result = DamageDone;
                result = (result*397) ^ CurrentHealth;
                result = (result*397) ^ Reason.GetHashCode();
                return result;
            }
        }

        public static bool operator ==(DamageEffectFeedback left, DamageEffectFeedback right)
        {
            // Null operands are handled here: two nulls are equal, one null is not.
            return Equals(left, right);
        }

        public static bool operator !=(DamageEffectFeedback left, DamageEffectFeedback right)
        {
            return !Equals(left, right);
        }

        #endregion

        public override string ToString()
        {
            return string.Format("DamageEffectFeedback: DamageDone: {0}, CurrentHealth: {1}, Reason: {2}", DamageDone, CurrentHealth,
                Reason);
        }

        public override void AcceptBattleStateVisistor(IFeedbackVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
