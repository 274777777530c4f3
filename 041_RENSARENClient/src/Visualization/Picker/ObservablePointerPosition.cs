/*
 * Broadcasts pointer positions to subscribers, filtered by a predicate fixed at construction; the
 * parameterless constructor accepts every position. Update calls each subscriber in subscription
 * order, and only when the predicate returns true. Subscribe returns a handle whose Dispose
 * removes that delegate from the shared list.
 */
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Visualization.Picker {
    public class ObservablePointerPosition : IObservablePosition<PointerPosition> {
        private readonly List<Action<PointerPosition>> mSubscribers = new List<Action<PointerPosition>>();
        private readonly Func<PointerPosition, bool> mPredicate;

        public ObservablePointerPosition() : this(_ => true) {
        }

        public ObservablePointerPosition(Func<PointerPosition, bool> predicate) {
            mPredicate = predicate;
        }

        public IDisposable Subscribe(Action<PointerPosition> subscriber) {
            mSubscribers.Add(subscriber);
            // List.Remove deletes only the first matching delegate, so a delegate subscribed twice
            // needs both of its handles disposed.
            return new SubscriptionHandle(mSubscribers, subscriber);
        }

        public void Update(PointerPosition newPosition) {
            if (mPredicate(newPosition) == false) {
                return;
            }

            foreach (Action<PointerPosition> subscriber in mSubscribers) {
                subscriber(newPosition);
            }
        }

        private class SubscriptionHandle : IDisposable {
            private readonly Action<PointerPosition> mSubscriber;
            private readonly List<Action<PointerPosition>> mSubscribers;

            public SubscriptionHandle(List<Action<PointerPosition>> subscribers, Action<PointerPosition> subscriber) {
                mSubscribers = subscribers;
                mSubscriber = subscriber;
            }

            public void Dispose() {
                mSubscribers.Remove(mSubscriber);
            }
        }
    }
}
