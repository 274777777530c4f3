/*
 * Visualization step that finishes when the entity's character raises a named animation event. It
 * subscribes to the character's animation events either in the constructor or on first execution,
 * and ignores events with other names. Once the matching event arrives, it unsubscribes and then
 * signals completion.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Visualization {
    public class WaitForAnimationEventVisualizationItem : AVisualizationItem, IAnimationEventsSubscriber {
        private readonly string mEventName;
        private readonly Entity mEntity;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private ICharacterAnimationEvents mCharacterAnimationEvents;
        private System.Action mCallback;


        /// <summary>
        /// Registering in the constructor means an event fired before the item executes is already
        /// received. Passing false defers the subscription to Execute.
        /// </summary>
        public WaitForAnimationEventVisualizationItem(IVisualEntityRegistry visualEntityRegistry, Entity entity, string eventName, bool registerInConstructor = true) {
            mVisualEntityRegistry = visualEntityRegistry;

            mEntity = entity;
            mEventName = eventName;

            IVisualEntity visualEntity;
            if (mVisualEntityRegistry.TryGet(mEntity.Id, out visualEntity))
            {
                mCallback = GetFinishCallback();
                if (registerInConstructor)
                {
                    RegisterAnimationEvent(visualEntity);
                }
            }
        }


        public void ProcessEvent(string eventName) {
            // Event names are compared exactly, so the match is case-sensitive.
            if (eventName != mEventName) {
                return;
            }

            // Unsubscribing before the callback means a repeat of the same event does not complete
            // the item twice.
            mCharacterAnimationEvents.Unsubcribe(this);

            mCallback();
        }

        private void RegisterAnimationEvent(IVisualEntity visualEntity) {
            mCharacterAnimationEvents = visualEntity.CharacterController.AnimationEvents;
            mCharacterAnimationEvents.Subscribe(this);
        }

        public override void Execute() {
            // A non-null subscription means registration already happened. Otherwise the registry
            // is tried again, and if the entity is still missing, nothing is subscribed.
            if (mCharacterAnimationEvents == null) {
                IVisualEntity visualEntity;
                if (mVisualEntityRegistry.TryGet(mEntity.Id, out visualEntity)) {
                    mCallback = GetFinishCallback();
                    RegisterAnimationEvent(visualEntity);
                }
            }
        }

        public override string ToString()
        {
            return $"{nameof(WaitForAnimationEventVisualizationItem)}(entity: {mEntity}, eventName: '{mEventName}')";
        }
    }
}
