#region
using System.Collections.Generic;

using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.NGUI.Extensions;

using RENSAREN.Client.Interfaces.Visualization.Agents;

using UnityEngine;
#endregion

namespace RENSAREN.Client.Visualization
{
    /// <summary>
    /// To be used on Character prefabs.
    /// This component provides an interface for publish and subscribe events that exist in animations which are accessed via an animator component.
    /// </summary>
    [RequireComponent(typeof (Animator))]
    public class CharacterEventHandler : MonoBehaviour, ICharacterEventHandler
    {
        [UsedImplicitly]
        public void NewEvent()
        {
        }

        /// <summary>
        /// Called by animation events by name. It iterates over a snapshot, so subscribers may
        /// subscribe or unsubscribe while handling an event.
        /// </summary>
        [UsedImplicitly]
        public void PublishAnimationEvent(string eventName)
        {
            foreach (var subscriber in mAnimationEventSubscribers.ToArray())
            {
                subscriber.ProcessEvent(eventName);
            }
        }

        public void SubscribeToAnimationEvents(IAnimationEventSubscriber subscriber)
        {
            // Duplicates are not rejected; a subscriber added twice receives each event twice.
            mAnimationEventSubscribers.Add(subscriber);
        }

        public void Unsubscribe(IAnimationEventSubscriber subscriber)
        {
            // Removes only one occurrence of a subscriber that was added more than once.
            mAnimationEventSubscribers.Remove(subscriber);
        }

        public override string ToString()
        {
            return string.Format("CharacterEventHandler on {0}", gameObject.PathToRoot());
        }

        private readonly List<IAnimationEventSubscriber> mAnimationEventSubscribers = new List<IAnimationEventSubscriber>();
    }
}
