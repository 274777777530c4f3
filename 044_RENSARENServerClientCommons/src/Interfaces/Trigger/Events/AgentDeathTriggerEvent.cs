/*
 * Models the death of one agent as a trigger event. The agent id is the event's whole identity:
 * two instances are equal only when both are exactly this type and their ids match, and the hash
 * code is the id itself.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Trigger.Events
{
	public class AgentDeathTriggerEvent : ITriggerEvent
	{
		private int mAgentId;

		public AgentDeathTriggerEvent(int agentId)
		{
			AgentId = agentId;
		}

		public int AgentId
		{
			get => mAgentId;
			private set => mAgentId = value;
		}

		public bool Equals(AgentDeathTriggerEvent other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			return other.AgentId == AgentId;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The exact runtime type is compared, so an instance of any subclass never equals an
			// instance of this class.
			if (obj.GetType() != typeof (AgentDeathTriggerEvent)) return false;
			return Equals((AgentDeathTriggerEvent)obj);
		}

		public override int GetHashCode()
		{
			return AgentId;
		}

		/// <summary>
		/// The two-argument Equals here is object.Equals. It handles null on either side and then
		/// calls the override, so two events built with id 7 compare equal.
		/// </summary>
		public static bool operator ==(AgentDeathTriggerEvent left, AgentDeathTriggerEvent right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(AgentDeathTriggerEvent left, AgentDeathTriggerEvent right)
		{
			return !Equals(left, right);
		}
	}
}
