/*
 * Runs the visual effects found under one GameObject. Awake scans child components once, filing
 * each effect under its trigger in a TriggerStorage or, lacking one, in an instant list, then
 * deactivates the object. StartTimeline executes instant effects and activates the object so
 * Update fires offset-triggered effects as elapsed time passes them; FireEvent and EffectFinished
 * execute effects keyed to an event name or to another effect's completion. ResetAndDeactivate
 * restores the pre-start state.
 */
using Dalvevio.Unity.Timelines.Debugging;
using Dalvevio.Unity.Timelines.Interfaces;
using Dalvevio.Unity.Timelines.Interfaces.Debugging;
using Dalvevio.Unity.Timelines.Interfaces.Triggers;
using Dalvevio.Unity.Timelines.Triggers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dalvevio.Unity.Timelines {
    public class Timeline: MonoBehaviour, ITimeline {
        public System.Action FinishedCallback { get; set; }

        /// <summary>
        /// Null outside the editor, since the stream is only created when Application.isEditor is
        /// true.
        /// </summary>
        public IDebugEventStream DebugEvents {
            get {
                return mDebugEvents;
            }
        }

        /// <summary>
        /// Needs PrepareTimeline to have run, because mVisualEffects is created there; a fresh
        /// enumerator and zero elapsed time let every timed effect fire again after the next start.
        /// </summary>
        public virtual void ResetAndDeactivate() {
            foreach(var effect in mVisualEffects) {
                effect.ResetAndDeactivate();
            }

            gameObject.SetActive(false);
            PrepareTimedEffectEnumerator();
            mElapsedTime = 0;
        }

        public void FireEvent(string tag) {
            if(Application.isEditor) {
                mDebugEvents.Add(new FireEvent(tag, gameObject.activeInHierarchy));
            }
            // The event is logged even when ignored; an inactive timeline, before StartTimeline or
            // after a reset, activates nothing.
            if(!gameObject.activeInHierarchy) {
                return;
            }

            var effectsEnumerable = mTriggerStorage.GetEffectsForEvent(tag);
            foreach(var effect in effectsEnumerable) {
                ActivateEffect(effect.Key, effect.Value);
            }
        }

        /// <summary>
        /// Unlike FireEvent there is no active check, so completions reported while inactive still
        /// trigger chained effects.
        /// </summary>
        public void EffectFinished(IVisualEffect triggeringEffect) {
            if(Application.isEditor) {
                mDebugEvents.Add(new EffectFinishedEvent(triggeringEffect));
            }
            var effectsEnumerable = mTriggerStorage.GetEffectForFinished(triggeringEffect);
            foreach(var effect in effectsEnumerable) {
                ActivateEffect(effect.Key, effect.Value);
            }
        }

        public IEnumerable<string> AvailableEvents {
            get {
                return mTriggerStorage.AvailableEvents;
            }
        }

        public void Finished() {
            if(FinishedCallback != null) {
                FinishedCallback();
            }
        }

        public T Get<T>() where T: class {
            // GameObject is not a component, so GetComponent cannot return it; any other T yields
            // null when no such component exists.
            if(typeof(T) == typeof(GameObject)) {
                return gameObject as T;
            } else {
                return GetComponent(typeof(T)) as T;
            }
        }

        /// <summary>
        /// Instant effects execute before the object is activated, and elapsed time only grows once
        /// activation lets Update run.
        /// </summary>
        public void StartTimeline() {
            PrepareTimeline();

            foreach(var effect in mInstantEffects) {
                ActivateEffect(effect, null);
            }

            gameObject.SetActive(true);
        }

        private void Awake() {
            PrepareTimeline();
        }

        /// <summary>
        /// The guard makes this run once, so triggers are never registered twice in mTriggerStorage
        /// when both Awake and StartTimeline call it.
        /// </summary>
        private void PrepareTimeline() {
            if(mTimelinePrepared) {
                return;
            }

            if(Application.isEditor) {
                mDebugEvents = new DebugEventStream();
            }

            mVisualEffects = new List<IVisualEffect>();
            mInstantEffects = new List<IVisualEffect>();
            var childMonoBehaviours = GetComponentsInChildren<MonoBehaviour>(true);
            foreach(var childMonoBehaviour in childMonoBehaviours) {
                var effect = childMonoBehaviour as IVisualEffect;
                if(effect != null) {
                    mVisualEffects.Add(effect);
                    // The trigger is looked up on the effect's own GameObject, so effects sharing
                    // a GameObject share its trigger.
                    var trigger = GetTrigger(childMonoBehaviour);
                    if(Application.isEditor) {
                        mDebugEvents.Add(new EffectDiscoveredEvent(effect, trigger));
                    }
                    if(trigger != null) {
                        mTriggerStorage.Add(trigger, effect);
                    } else {
                        mInstantEffects.Add(effect);
                    }
                }
            }

            PrepareTimedEffectEnumerator();
            gameObject.SetActive(false);
            mTimelinePrepared = true;
        }

        private ATimelineTrigger GetTrigger(MonoBehaviour effect) {
            var triggers = effect.GetComponents<ATimelineTrigger>();
            // With several trigger components the error is logged and the first is used anyway;
            // none means an instant effect.
            switch(triggers.Length) {
                case 0:
                    return null;
                case 1:
                    return triggers[0];
                default:
                    Debug.LogError(string.Format("More than one trigger defined for timeline {0}, effect {1}", name, effect.name));
                    return triggers[0];
            }
        }

        private void PrepareTimedEffectEnumerator() {
            mTimedEffectEnumerator = mTriggerStorage.TimedEffectEnumerator;
            AdvanceTimedSequence();
        }

        private void AdvanceTimedSequence() {
            mTimedSequenceEnded = !mTimedEffectEnumerator.MoveNext();
        }

        public void Update() {
            mElapsedTime += Time.deltaTime;
            CheckTimedEvents();
        }

        private void CheckTimedEvents() {
            // Entries are sorted by offset, so the loop fires every due entry in one frame: with
            // offsets 0.5, 1.0 and 3.0 and elapsed time 1.2, two fire and 3.0 waits.
            while(!mTimedSequenceEnded && mTimedEffectEnumerator.Current.Key.OffsetInSeconds <= mElapsedTime) {
                ActivateEffect(mTimedEffectEnumerator.Current.Value, mTimedEffectEnumerator.Current.Key);
                AdvanceTimedSequence();
            }
        }

        private void ActivateEffect(IVisualEffect effect, ITimelineTrigger trigger) {
            if(Application.isEditor) {
                mDebugEvents.Add(new ActivateEffectEvent(effect, trigger));
            }
            effect.Execute(this, ProgrammingEnvironment);
        }

        /// <summary>
        /// Passed unchanged to every effect's Execute along with this timeline.
        /// </summary>
        public object ProgrammingEnvironment {
            get;
            set;
        }

        private readonly TriggerStorage mTriggerStorage = new TriggerStorage();
        private IEnumerator<KeyValuePair<ITimeoffsetTrigger, IVisualEffect>> mTimedEffectEnumerator;
        private ICollection<IVisualEffect> mVisualEffects;
        private ICollection<IVisualEffect> mInstantEffects;
        private float mElapsedTime;
        private bool mTimedSequenceEnded;
        private bool mTimelinePrepared;
        private DebugEventStream mDebugEvents;
    }
}
