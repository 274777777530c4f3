/*
 * Runs queued UI actions one at a time in FIFO order. Start runs the first action, and each later
 * action waits for a Next call. Automatic actions call Next themselves.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Metagameplay;

namespace RENSAREN.Client.Metagameplay
{
    public class MetaUserInterfaceActionQueueController: IMetaUserInterfaceActionQueueController
    {
        private readonly Queue<Action> mActions = new Queue<Action>();
       

        public void QueueAction(Action action)
        {
            mActions.Enqueue(action);
        }

        public void QueueAutomaticAction(Action action)
        {
            // The combined delegate runs the action and then Next, chaining straight to the
            // following entry.
            mActions.Enqueue(action + Next);
        }

        public void Next()
        {
            if(mActions.Count>0)
                mActions.Dequeue()();
            else
            {
                // Clearing the flag lets a later Start resume the queue.
                mIsRunning = false;
            }
        }

        private bool mIsRunning = false;
        public void Start()
        {
            if (mIsRunning)
                return;
            mIsRunning = true;
            Next();
        }
    }
}
