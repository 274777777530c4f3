/*
 * Describes an agent moving to a grid position as an immutable trigger event. Equality and hashing
 * use only the position, so events for different agents at the same cell are equal and fall into
 * the same bucket in hash-based sets and dictionaries. AgentId is carried only as data.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Trigger.Events
{
	public class MovementTriggerEvent : ITriggerEvent, IEquatable<MovementTriggerEvent>
	{
		private readonly int mAgentId;
		private readonly IntVector2D mPosition;

		public MovementTriggerEvent(int agentId, IntVector2D position)
		{
			mAgentId = agentId;
			mPosition = position;
		}

		public int AgentId
		{
			get { return mAgentId; }
		}

		public IntVector2D Position
		{
			get { return mPosition; }
		}

		public bool Equals(MovementTriggerEvent other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			// Only mPosition is compared, through IntVector2D.Equals. For example, agent 3 and
			// agent 5 both at (2,4) give true.
			return other.mPosition.Equals(mPosition);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != typeof (MovementTriggerEvent)) return false;
			return Equals((MovementTriggerEvent)obj);
		}

		public override int GetHashCode()
		{
			// The hash comes from the position alone, which keeps it in step with Equals ignoring
			// the agent id.
			return mPosition.GetHashCode();
		}

		public static bool operator ==(MovementTriggerEvent left, MovementTriggerEvent right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(MovementTriggerEvent left, MovementTriggerEvent right)
		{
			return !Equals(left, right);
		}
	}
}
