/*
 * Shows tutorials keyed by the context string they trigger on, one at a time. Trigger skips
 * tutorials that storage already marks, records the rest and queues them. The queue head goes to
 * PresentTutorial subscribers with a callback they must call on close; that callback raises
 * TutorialClosed, dequeues, and presents the next tutorial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Tutorial
{
    public class TutorialSystem : ITutorialSystem
    {
        private readonly ITutorialStorage mStorage;
        private readonly IDictionary<string, IEnumerable<TutorialPresentationData>> mLookup;
        private Action<TutorialPresentationData, Action> mPresentTutorial;
        public event Action<TutorialPresentationData, Action> PresentTutorial
        {
            add { mPresentTutorial += value; }
            remove { mPresentTutorial -= value; }
        }

        private Action mTutorialClosed;
        public event Action TutorialClosed
        {
            add { mTutorialClosed += value; }
            remove { mTutorialClosed -= value; }
        }


        private readonly Queue<TutorialPresentationData> mCurrentTutorials = new Queue<TutorialPresentationData>();

        public TutorialSystem(ITutorialStorage storage, IEnumerable<TutorialPresentationData> tutorials)
        {
            mStorage = storage;
            // Grouping by TriggeredOn lets one context fire several tutorials.
            mLookup = tutorials.GroupBy(p => p.TriggeredOn).ToDictionary(g => g.Key, g => g.AsEnumerable(),
                new AotCompatibleComparer<string>());
            Enabled = true;
        }

        public void Trigger(string context)
        {
            if (!Enabled)
                return;
            IEnumerable<TutorialPresentationData> data;
            if (mLookup.TryGetValue(context, out data))
            {
                foreach (var d in data)
                {
                    if (mStorage.WasAlreadyTriggered(d))
                        continue;
                    // Storage is marked before presenting, so a queued tutorial already counts as
                    // triggered.
                    mStorage.Trigger(d);
                    TriggerTutorial(d);
                }
            }
        }

        private void TriggerTutorial(TutorialPresentationData tutorial)
        {
            mCurrentTutorials.Enqueue(tutorial);
            // A count of 1 means nothing was showing; otherwise this tutorial waits for earlier
            // ones to close.
            if (mCurrentTutorials.Count == 1)
                InvokePresentTutorial(tutorial);
        }

        private void InvokePresentTutorial(TutorialPresentationData tutorial)
        {
            // With no subscribers the close callback is never handed out, so the queue does not
            // advance.
            if (mPresentTutorial != null)
                mPresentTutorial(tutorial, InvokeTutorialClosed);
        }

        private void InvokeTutorialClosed()
        {
            if (mTutorialClosed != null)
                mTutorialClosed();
            // The head is the tutorial just closed; removing it before peeking exposes the next.
            mCurrentTutorials.Dequeue();
            if (mCurrentTutorials.Count > 0)
                InvokePresentTutorial(mCurrentTutorials.Peek());
        }

        public bool Enabled { get; set; }
    }
}
