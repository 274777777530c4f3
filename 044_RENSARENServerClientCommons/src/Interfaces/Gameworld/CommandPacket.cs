/*
 * Pairs a sequence of gameworld commands with a sequence of agent commands. Empty is one shared
 * instance holding two empty arrays.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
  public class CommandPacket
  {
    public static readonly CommandPacket Empty = new CommandPacket(new IGameworldCommand[0], new ICommand[0]);

    public IEnumerable<ICommand> AgentCommands { get; private set; }
    public IEnumerable<IGameworldCommand> GameworldCommands { get; private set; }

    public CommandPacket(IEnumerable<IGameworldCommand> gameworldCommands, IEnumerable<ICommand> agentCommands)
    {
      // Both sequences are stored as given, without copying.
      GameworldCommands = gameworldCommands;
      AgentCommands = agentCommands;
    }
  }
}
