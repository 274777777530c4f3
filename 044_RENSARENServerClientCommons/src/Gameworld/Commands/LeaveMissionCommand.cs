/*
 * A gameworld command that carries one participant id and, when executed, asks the context's
 * gameworld controller to make that participant leave the mission.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
    public class LeaveMissionCommand : AGameworldCommand
    {
        private readonly ulong mParticipantId;

        public LeaveMissionCommand(ulong participantId)
        {
            mParticipantId = participantId;
        }

        public ulong ParticipantId
        {
            get { return mParticipantId; }
        }

        public override void Execute(ICommandContext context)
        {
            context.GameworldController.LeaveMission(mParticipantId);
        }
    }
}
