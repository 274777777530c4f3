/*
 * A communication target that only collects commands. Leaving a mission is queued in its own
 * CommandBuffer and nothing here executes it, while Stop just logs.
 */
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Gameworld.Commands;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.ServerClientCommons.Gameworld.Communication
{
    public partial class DefaultGameworldCommunicationTarget : IGameworldCommunicationTarget
    {
        private readonly ICommandBuffer mCommandBuffer = new CommandBuffer();

        public void Stop()
        {
            // Logged at info level, not as an error, and Stop has no other effect here.
            Logger.Info("DefaultGameworldCommunicationTarget.Stop was called. This might inidcate an error if it wasn't called during loading screen disconnects!");
        }

        public void LeaveMission(ulong participantId)
        {
            // Only queued; whoever reads CommandBuffer decides when it runs.
            mCommandBuffer.AddCommand(new LeaveMissionCommand(participantId));
        }

        public ICommandBuffer CommandBuffer
        {
            get { return mCommandBuffer; }
        }
    }
}
