/*
 * Pairs the gameworld commands and agent commands of one batch; both sequences are stored as
 * passed, without being enumerated or checked for null.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System.Collections.Generic;

    public class CommandPacket
    {
        public CommandPacket(IEnumerable<IGameworldCommand> gameworldCommands, IEnumerable<ICommand> agentCommands)
        {
            this.GameworldCommands = gameworldCommands;
            this.AgentCommands = agentCommands;
        }

        public IEnumerable<ICommand> AgentCommands { get; private set; }

        public IEnumerable<IGameworldCommand> GameworldCommands { get; private set; }
    }
}
