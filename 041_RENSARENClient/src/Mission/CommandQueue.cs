/*
 * Wraps a FIFO queue of expected commands. Counter records how many commands have been taken out
 * through Dequeue. Peek and Count pass straight through to the queue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification;
using System;
using System.Collections.Generic;
using System.Linq;


namespace RENSAREN.Client.Mission
{
  public class CommandQueue
  {
    private readonly Queue<ExpectedCommand> mCommands = new Queue<ExpectedCommand>();

    /// <summary>
    /// Rises by one for each successful Dequeue. It is never reset, and Enqueue and Peek leave it
    /// unchanged.
    /// </summary>
    public int Counter { get; private set; }

    /// <summary>
    /// On an empty queue this throws InvalidOperationException, as Queue&lt;T&gt;.Peek does,
    /// whereas Dequeue returns null. Check Count first.
    /// </summary>
    public ExpectedCommand Peek()
    {
      return this.mCommands.Peek();
    }

    public int Count
    {
      get
      {
        return this.mCommands.Count;
      }
    }

    public ExpectedCommand Dequeue()
    {
      // An empty queue returns null and leaves Counter untouched, so Counter only counts commands
      // actually removed.
      if (this.mCommands.Count <= 0)
        return null;
      ++this.Counter;
      return this.mCommands.Dequeue();
    }

    public void Enqueue(ExpectedCommand command)
    {
      this.mCommands.Enqueue(command);
    }
  }
}
