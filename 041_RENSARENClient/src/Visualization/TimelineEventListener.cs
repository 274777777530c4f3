/*
 * Receives animation events from a visual entity's character event handler and forwards each
 * distinct event name to the owning timeline. The constructor subscribes when the entity has a
 * handler, and UnSubScribe removes that subscription. ProcessEvent forwards a given name only the
 * first time it arrives.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Core.Compability.Logging;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

using System.Collections.Generic;
using System.Diagnostics;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.Client.Visualization
{
    public class TimelineEventListener : IAnimationEventSubscriber
    {
        private readonly ITimeline mOwningTimeline;
        private readonly ICharacterEventHandler mCharacterEventHandler;

        [StringFormatMethod("message")]
        static void LogError(string message, params object[] parameters)
        {
            Logger.Error(string.Format("TimelineEventListener.cs:{0}", message), parameters);
        }

        /// <summary>
        /// Marked Conditional, so calls to it are removed unless VERBOSE is defined.
        /// </summary>
        [Conditional("VERBOSE")]
        void LogWarning(string message)
        {
            Logger.Warning("TimelineEventListener.cs:{0}", message);
        }

        /// <summary>
        /// Holds the names already seen. Nothing here clears it, so a repeated name is dropped for
        /// the listener's whole lifetime.
        /// </summary>
        private readonly HashSet<string> mReceivedEvents = new HashSet<string>(new AotCompatibleComparer<string>());

        public TimelineEventListener(ITimeline owningTimeline, Interfaces.Visualization.Agents.IVisualEntity visualEntity)
        {
            mOwningTimeline = owningTimeline;
            mCharacterEventHandler = visualEntity.CharacterEventHandler;

            if (mCharacterEventHandler != null)
            {
                mCharacterEventHandler.SubscribeToAnimationEvents(this);
            }
        }

        public void ProcessEvent(string eventName)
        {
            if (mReceivedEvents.Contains(eventName)) return;
            // An empty name is recorded here but is never forwarded.
            mReceivedEvents.Add(eventName);

            try
            {	
                if (mOwningTimeline != null && !string.IsNullOrEmpty(eventName)) mOwningTimeline.FireEvent(eventName);
            }
            catch (System.NullReferenceException e)
            {
                // A NullReferenceException thrown while firing is logged with the event name and
                // stack trace rather than propagated.
                LogError("ProcessEvent: EventName:{0}\n{1}", eventName, e.StackTrace);
            }
        }

        public void UnSubScribe()
        {
            // Without a handler the constructor made no subscription, so there is nothing to
            // remove.
            if (mCharacterEventHandler == null) return;
            mCharacterEventHandler.Unsubscribe(this);
        }

        public override string ToString()
        {
            return string.Format("TimelineEventListener(timeline: {0}, eventHandler: {1}", mOwningTimeline.Get<GameObject>().name, mCharacterEventHandler);
        }
    }
}
