/*
 * Forwards a controller's animation events to a timeline: the constructor subscribes to the
 * controller's AnimationEvents, ProcessEvent fires each event name on the timeline, and Dispose
 * unsubscribes.
 */
using System;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.UnityCommons.Animation;

namespace RENSAREN.UnityCommons.Effects.EventSubscribers {
    public class TimelineAnimationEventSubscriber : IAnimationEventsSubscriber, IDisposable {
        private readonly IUnityEntityController mCharacterController;
        private readonly ITimeline mTimeline;

        public TimelineAnimationEventSubscriber(IUnityEntityController characterController, ITimeline timeline) {
            mCharacterController = characterController;
            if (mCharacterController != null) {
                mCharacterController.AnimationEvents.Subscribe(this);

                // Stored only when a controller exists; with a null controller mTimeline stays
                // null and nothing is subscribed.
                mTimeline = timeline;
            }
        }

        public void ProcessEvent(string eventName) {
            mTimeline.FireEvent(eventName);
        }

        public void Dispose() {
            if (mCharacterController != null) {
                mCharacterController.AnimationEvents.Unsubcribe(this);
            }
        }
    }
}
