using System;
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Time;

namespace Dalvevio.Multiplayer.AutoTest
{
    /// <summary>
    /// This class holds a number of processes. This class itself is synchrone meaning that all elemts are run after one
    /// another.
    /// </summary>
    internal class ProcessQueue : Process
    {
        /// <summary>
        /// Children run strictly in order; the queue goes on to the next child only after the
        /// current one has ended.
        /// </summary>
        private readonly List<Process> mQueue = new List<Process>();

        private int mCurrentIdx;

        public void Add(Process process)
        {
            mQueue.Add(process);
        }

        public void Add(Action action)
        {
            mQueue.Add(new CodeSnippet(action));
        }

        public void Add(Func<bool> func)
        {
            mQueue.Add(new CodeSnippet(func));
        }

        /// <summary>
        /// Starts from the first child on activation; children themselves are not reset.
        /// </summary>
        protected override void OnActivated()
        {
            mCurrentIdx = 0;
        }

        protected override ProcessState OnUpdate(IDeltaTime delta)
        {
            // Any number of children that end at once are all run within one update.
            while (mCurrentIdx < mQueue.Count)
            {
                var state = mQueue[mCurrentIdx].Update(delta);
                // Only Runnning pauses the queue; any other state counts as finished.
                if (state == ProcessState.Runnning)
                    return state;

                mCurrentIdx++;
            }
            return ProcessState.Terminated;
        }
    }
}
