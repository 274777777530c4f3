/*
 * Ends the active turn for a player, first telling the forced end-turn mission-end controller
 * whether the turn timer forced it.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
	public class EndTurnCommand : AGameworldCommand
	{
		private readonly ulong mPlayerId;
		private readonly bool mForcedByTurnTimer;

		public EndTurnCommand(ulong playerId, bool forcedByTurnTimer)
		{
			mPlayerId = playerId;
			mForcedByTurnTimer = forcedByTurnTimer;
		}

		public bool ForcedByTurnTimer
		{
			get { return mForcedByTurnTimer; }
		}

		public override void Execute(ICommandContext context)
		{
			// Requests from anyone but the current turn slot's player do nothing, so a stale
			// request cannot end someone else's turn.
			if (context.CurrentTurnSlot.PlayerInfo.ID != mPlayerId) return;

			var forcedTurnMissionEndController = context.Gameworld.ForcedEndTurnMissionEndController;
			if(mForcedByTurnTimer)
				forcedTurnMissionEndController.OnForcedEndTurn(mPlayerId);
			else
				forcedTurnMissionEndController.ResetForcedEndTurnCount(mPlayerId);
			context.GameworldController.EndTurn();
		}
	}
}
