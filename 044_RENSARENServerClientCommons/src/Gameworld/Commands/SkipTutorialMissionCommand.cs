/*
 * When executed, hands a participant's request to skip the tutorial mission to the gameworld's
 * skip controller through OnSkipAiMission, passing the participant id.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
	public class SkipTutorialMissionCommand : AGameworldCommand
	{
		private readonly ulong mParticipantId;

		public SkipTutorialMissionCommand(ulong participantId)
		{
			mParticipantId = participantId;
		}

		public override void Execute(ICommandContext context)
		{
			context.GameworldController.Gameworld.SkipTutorialMissionController.OnSkipAiMission(mParticipantId);
		}
	}
}
