/*
 * When executed, tells the gameworld controller by id that a player is attempting to reconnect;
 * this is separate from the completed-reconnection command.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
	public class PlayerTryingToReconnectCommand : AGameworldCommand
	{
		private readonly ulong mPlayerId;

		public PlayerTryingToReconnectCommand(ulong playerId)
		{
			mPlayerId = playerId;
		}

		public override void Execute(ICommandContext context)
		{
			context.GameworldController.PlayerTryingToReconnect(mPlayerId);
		}
	}
}
