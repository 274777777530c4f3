/*
 * Wraps an Action; Run invokes it synchronously on whichever thread calls Run.
 */
using System;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Threading
{
    public class AITurnThread
    {
        private Action mAction;

        public AITurnThread(Action action)
        {
            mAction = action;
        }

        public void Run()
        {
            mAction();
        }
    }
}
