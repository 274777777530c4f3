/*
 * Models one player's turn slot: it records the owning player, an ID and at most one agent, and
 * passes command advancement to a turn-slot context. AssignAgent rejects agents of another player
 * or a second agent, and RemoveAgent clears the slot only for the same agent instance.
 */
using System;

using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
	public class DefaultTurnSlot : IManagedTurnSlot
	{
		public bool IsEmpty { get { return Agent == null; } }

		public IPlayerInfo PlayerInfo { get; private set; }
		public Agent Agent { get; private set; }
		public int ID { get; private set; }
		public ITurnSlotContext ScriptedTurnSlotContext { get; private set; }

		public void NextCommand()
		{
			ScriptedTurnSlotContext.NextCommand();
		}

		/// <summary>
		/// With no context given, the slot uses ScriptedTurnSlotContext.NullContext, so NextCommand
		/// still has a context to call.
		/// </summary>
		public DefaultTurnSlot(IPlayerInfo playerInfo, int id)
			: this(playerInfo, id, RENSAREN.ServerClientCommons.Gameworld.Turnbased.ScriptedTurnSlotContext.NullContext)
		{
		}

		public DefaultTurnSlot(IPlayerInfo playerInfo, int id, ITurnSlotContext context)
		{
			ScriptedTurnSlotContext = context;
			ID = id;
			PlayerInfo = playerInfo;
		}

		public void AssignAgent(Agent agent)
		{
			// The player check runs first, so a foreign agent gets ArgumentException even when the
			// slot is already occupied.
			if (agent.PlayerID != PlayerInfo.ID)
			{
				var message = string.Format("{0} cannot be spawned, because the current slot is assigned to player {1}.",
					ToMessageString(agent), PlayerInfo.ID);
				throw new ArgumentException(message, "agent");
			}

			if (!IsEmpty)
			{
				var message = string.Format("{0} cannot be spawned, because the current slot is assigned to {1}.",
					ToMessageString(agent), ToMessageString(Agent));
				throw new InvalidOperationException(message);
			}

			Agent = agent;
		}

		public void RemoveAgent(Agent agent)
		{
			// Compares by reference, so a different Agent object, even an equal one, leaves the
			// slot unchanged.
			if (ReferenceEquals(Agent, agent)) Agent = null;
		}

		private static string ToMessageString(Agent agent)
		{
			return string.Format("Agent {0} of player {1}", agent.Id, agent.PlayerID);
		}
	}
}
