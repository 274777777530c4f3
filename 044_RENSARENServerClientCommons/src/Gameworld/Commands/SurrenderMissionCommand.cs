/*
 * Treats a surrender as the participant leaving the game: on execution it calls the player-leave
 * mission-end controller with the participant id, so surrender takes the same mission-end path.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
	public class SurrenderMissionCommand : AGameworldCommand
	{
		private readonly ulong mParticipantId;

		public SurrenderMissionCommand(ulong participantId)
		{
			mParticipantId = participantId;
		}

		public override void Execute(ICommandContext context)
		{
			context.GameworldController.Gameworld.PlayerLeaveMissionEndController.OnPlayerLeftGame(mParticipantId);
		}
	}
}
