/*
 * Forwards commands and bundle calls to registered inner buffers through Apply. On read, the inner
 * buffers' agent and gameworld commands are merged by concatenating them in registration order.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
  public class CompositeCommandBuffer : ICompositeCommandBuffer
  {
    private readonly ICollection<ICommandBuffer> mInnerCommandBuffers = new List<ICommandBuffer>();

    public void AddCommandBuffer(ICommandBuffer commandBuffer)
    {
      mInnerCommandBuffers.Add(commandBuffer);
    }

    public IEnumerable<ICommand> AgentCommands
    {
      get
      {
        IEnumerable<ICommand> result = new List<ICommand>();
        // Starts from an empty list and chains one Concat per inner buffer, so with no inner
        // buffers the result is empty. Concat is lazy, so the inner sequences are enumerated only
        // when the returned sequence is.
        return mInnerCommandBuffers.Aggregate(result, (current, innerCommandBuffer) => current.Concat(innerCommandBuffer.AgentCommands));
      }
    }

    public IEnumerable<IGameworldCommand> GameworldCommands
    {
      get
      {
        IEnumerable<IGameworldCommand> result = new List<IGameworldCommand>();
        return mInnerCommandBuffers.Aggregate(result, (current, innerCommandBuffer) => current.Concat(innerCommandBuffer.GameworldCommands));
      }
    }

    public void AddCommand(ICommand command)
    {
      mInnerCommandBuffers.Apply(a => a.AddCommand(command));
    }

    public void AddCommand(IGameworldCommand command)
    {
      mInnerCommandBuffers.Apply(a => a.AddCommand(command));
    }

    public void BundleCommands()
    {
      mInnerCommandBuffers.Apply(a => a.BundleCommands());
    }
    public override string ToString()
    {
      return $"CompositeCommandBuffer({string.Join(",", mInnerCommandBuffers.Select(c => c.ToString()).ToArray())})";
    }
  }
}
