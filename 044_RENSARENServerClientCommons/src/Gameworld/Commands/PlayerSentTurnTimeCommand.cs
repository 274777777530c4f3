/*
 * When executed, forwards a player's reported remaining turn time, together with the player id, to
 * the gameworld controller's SentTurnTime.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
	public class PlayerSentTurnTimeCommand : AGameworldCommand
	{
		private readonly ulong mPlayerId;
		private readonly float mTimeLeft;

		public PlayerSentTurnTimeCommand(ulong playerId, float timeLeft)
		{
			mPlayerId = playerId;
			mTimeLeft = timeLeft;
		}

		public override void Execute(ICommandContext context)
		{
			context.GameworldController.SentTurnTime(mPlayerId, mTimeLeft);
		}
	}
}
