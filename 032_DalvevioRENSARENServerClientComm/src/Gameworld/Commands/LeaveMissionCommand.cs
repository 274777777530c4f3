/*
 * A command that asks the context's gameworld controller to have the given participants leave the
 * mission.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands
{
    public class LeaveMissionCommand : IGameworldCommand
    {
        private readonly int[] mParticipantIds;

        public int[] ParticipantIds
        {
            get { return mParticipantIds; }
        }

        public LeaveMissionCommand(int[] participantIds)
        {
            // The array reference is kept as passed, so ParticipantIds and Execute both see any
            // later changes the caller makes.
            mParticipantIds = participantIds;
        }

        public void Execute(ICommandContext context)
        {
            context.GameworldController.LeaveMission(mParticipantIds);
        }

        
    }
}
