/*
 * Presents queued objects one at a time, each for at most MaximumLifeTime seconds. Schedule moves
 * the head of the linked list into CurrentObject and reports it to onSchedule. When the current
 * object's lifetime runs out during Update, or it is removed, onDeath is called and the next
 * object is scheduled. Enqueue schedules immediately only when nothing is current, and Count
 * includes the current object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compatibility.Time;

namespace RENSAREN.Core.Compatibility.Utilities
{
    public class LifetimeLimitedObjectQueue<T>
    {
        public float MaximumLifeTime { get; private set; }

        public LifetimeLimitedObject<T> CurrentObject { get; private set; }
        public int Count
        {
            get { return mData.Count + (CurrentObject == null ? 0 : 1); }
        }

        private readonly Action<T> mOnDeath;
        private readonly Action<T> mOnSchedule;

        private readonly LinkedList<LifetimeLimitedObject<T>> mData = new LinkedList<LifetimeLimitedObject<T>>();

        public LifetimeLimitedObjectQueue(float maximumLifeTime, Action<T> onSchedule, Action<T> onDeath)
        {
            MaximumLifeTime = maximumLifeTime;
            mOnSchedule = onSchedule;
            mOnDeath = onDeath;
        }

        public void Enqueue(T newObject)
        {
            // Each entry is given the full lifetime when enqueued, but only CurrentObject is
            // updated, so its countdown starts once it becomes current.
            mData.AddLast(new LifetimeLimitedObject<T>(newObject, MaximumLifeTime));
            
            if (CurrentObject == null)
            {
                Schedule();
            }
        }

        public void RemoveCurrent()
        {
            // This throws NullReferenceException when nothing is current.
            Remove(CurrentObject.GuardedObject);
        }

        public void Remove(T objectToRemove)
        {
            // Removing the current object fires onDeath for it, whereas matching entries still
            // waiting in the list are dropped without onDeath.
            if (CurrentObject != null &&
                Equals(CurrentObject.GuardedObject, objectToRemove))
            {
                KillCurrentObject();
            }

            mData.RemoveAll(llo => Equals(llo.GuardedObject, objectToRemove ));
            if (CurrentObject == null)
            {
                Schedule();
            }
        }

        private void Schedule()
        {
            // With an empty list CurrentObject stays null, and each later Update tries again.
            if (!mData.Any())
            {
                return;
            }

            CurrentObject = mData.First.Value;
            // The head leaves mData here, so Count accounts for it through CurrentObject.
            mData.RemoveFirst();

            mOnSchedule(CurrentObject.GuardedObject);
        }

        public void Update(IDeltaTime delta)
        {
            if (CurrentObject == null)
            {
                Schedule();
                return;
            }

            CurrentObject.Update(delta);

            // A dead object is replaced within the same Update, and the replacement begins its
            // countdown on the following call.
            if (CurrentObject.IsDead)
            {
                KillCurrentObject();
                Schedule();
            }
        }

        private void KillCurrentObject()
        {
            // onDeath receives the object before CurrentObject is cleared.
            mOnDeath(CurrentObject.GuardedObject);
            CurrentObject = null;
        }
    }
}
