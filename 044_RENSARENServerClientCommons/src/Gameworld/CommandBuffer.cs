/*
 * Collects incoming agent and gameworld commands and, on BundleCommands, moves them into a packet
 * that the two read properties then expose. Adding and reading both synchronise on
 * mCurrentPacketLock, and BundleCommands takes the monitors of both lists before that lock.
 * Commands added after a bundle stay invisible to readers until the next BundleCommands call, and
 * until the first call the readers return empty sequences.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using System.Linq;

namespace RENSAREN.ServerClientCommons.Gameworld {
  public class CommandBuffer : ICommandBuffer {
    public void AddCommand(ICommand command) {
      lock (mCurrentPacketLock) {
        mIncomingAgentCommands.Add(command);
      }
    }

    public void AddCommand(IGameworldCommand command) {
      lock (mCurrentPacketLock) {
        mIncomingGameworldCommands.Add(command);
      }
    }

    public void BundleCommands() {
      lock (mIncomingAgentCommands) {
        lock (mIncomingGameworldCommands) {
          lock (mCurrentPacketLock) {
            // The packet gets arrays copied from the lists, so clearing the lists right after
            // leaves the packet's contents intact.
            mCurrentPacket = new CommandPacket(mIncomingGameworldCommands.ToArray(),
                                               mIncomingAgentCommands.ToArray());
            mIncomingGameworldCommands.Clear();
            mIncomingAgentCommands.Clear();
          }
        }
      }
    }

    public IEnumerable<ICommand> AgentCommands {
      get {
        lock (mCurrentPacketLock) {
          // Returns a new list each time, so callers cannot alter the packet; before any bundle it
          // returns an empty array instead of null.
          return mCurrentPacket == null ? new ICommand[] {} : mCurrentPacket.AgentCommands.ToList<ICommand>();
        }
      }
    }

    public IEnumerable<IGameworldCommand> GameworldCommands {
      get {
        lock (mCurrentPacketLock) {
          return mCurrentPacket == null ? new IGameworldCommand[] {} : mCurrentPacket.GameworldCommands.ToList<IGameworldCommand>();
        }
      }
    }

    /// <summary>
    /// Shows the type names of the pending, not yet bundled commands, agent commands first, rather
    /// than the contents of the current packet.
    /// </summary>
    public override string ToString() {
      return string.Format("CommandBuffer({0}, {1})",
                           string.Join(", ", mIncomingAgentCommands.Select(c => c.GetType().Name).ToArray()),
                           string.Join(", ", mIncomingGameworldCommands.Select(c => c.GetType().Name).ToArray()));
    }

    private readonly IList<IGameworldCommand> mIncomingGameworldCommands = new List<IGameworldCommand>();
    private readonly IList<ICommand> mIncomingAgentCommands = new List<ICommand>();
    private readonly object mCurrentPacketLock = new object();
    private CommandPacket mCurrentPacket;
  }
}
