/*
 * When executed, passes the reconnected player's id to the gameworld controller; the command holds
 * only that id and its creation time.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
	public class PlayerReconnectedCommand : AGameworldCommand
	{
		private readonly ulong mPlayerId;

		public PlayerReconnectedCommand(ulong playerId)
		{
			mPlayerId = playerId;
		}

		public override void Execute(ICommandContext context)
		{
			context.GameworldController.PlayerReconnected(mPlayerId);
		}
	}
}
