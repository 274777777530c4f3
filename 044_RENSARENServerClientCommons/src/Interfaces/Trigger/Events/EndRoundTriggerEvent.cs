/*
 * Marks the end of a round with one shared object. The private constructor makes Instance the only
 * instance that can be created normally. Every non-null value of this type compares equal and
 * hashes to 0.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Trigger.Events
{
	public class EndRoundTriggerEvent : ITriggerEvent
	{
		public static readonly EndRoundTriggerEvent Instance = new EndRoundTriggerEvent();

		private EndRoundTriggerEvent()
		{ }

		/// <summary>
		/// This static one-argument overload returns true for any non-null value, because all
		/// instances are interchangeable. The override below relies on it after its type check.
		/// </summary>
		public static bool Equals(EndRoundTriggerEvent other)
		{
			return !ReferenceEquals(null, other);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != typeof (EndRoundTriggerEvent)) return false;
			return Equals((EndRoundTriggerEvent)obj);
		}

		public override int GetHashCode()
		{
			return 0;
		}

		public static bool operator ==(EndRoundTriggerEvent left, EndRoundTriggerEvent right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(EndRoundTriggerEvent left, EndRoundTriggerEvent right)
		{
			return !Equals(left, right);
		}
	}
}
