/*
 * Collects agent commands and gameworld commands in two separate lists until BundleCommands packs
 * both into one CommandPacket and empties the lists. HasCommands reports whether either list holds
 * anything.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System.Collections.Generic;

    public class CommandBuffer : ICommandBuffer
    {
        private readonly List<ICommand> mIncomingAgentCommands = new List<ICommand>();
        private readonly List<IGameworldCommand> mIncomingGameworldCommands = new List<IGameworldCommand>();

        #region Implementation of IIncomingCommandBuffer

        public void AddCommand(ICommand command)
        {
            mIncomingAgentCommands.Add(command);
        }

        public void AddCommand(IGameworldCommand command)
        {
            mIncomingGameworldCommands.Add(command);
        }

        public CommandPacket BundleCommands()
        {
            // The lists are copied with ToArray before they are cleared, so the packet keeps its
            // commands. Gameworld commands come first in the constructor call, then agent
            // commands.
            var result = new CommandPacket(mIncomingGameworldCommands.ToArray(), mIncomingAgentCommands.ToArray());
            mIncomingGameworldCommands.Clear();
            mIncomingAgentCommands.Clear();
            return result;
        }

        public bool HasCommands
        {
            get
            {
                return (mIncomingAgentCommands.Count > 0) || (mIncomingGameworldCommands.Count > 0);
            }
        }

        #endregion
    }
}
