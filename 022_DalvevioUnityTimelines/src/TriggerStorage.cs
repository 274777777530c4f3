/*
 * Indexes trigger and effect pairs by trigger kind for Timeline's lookups. Add records the owning
 * effect in mCurrentlyProcessedEffect and lets the trigger's Accept call back the matching Visit
 * overload, which files the pair under an event name, under the effect it waits on, or into a list
 * kept sorted by time offset. The stored collections are returned directly to callers, and
 * TimedEffectEnumerator walks the sorted list.
 */
using Dalvevio.Unity.Timelines.Interfaces;
using Dalvevio.Unity.Timelines.Interfaces.Triggers;
using System.Collections.Generic;
using Dalvevio.Unity.Timelines.Triggers;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.Unity.Timelines {
    public class TriggerStorage: ITimelineTriggerVisitor {
        private readonly IDictionary<string, ICollection<KeyValuePair<IVisualEffect, IEventReachedTrigger>>> mEventTriggers
            = new Dictionary<string, ICollection<KeyValuePair<IVisualEffect, IEventReachedTrigger>>>(new AotCompatibleComparer<string>());
        /// <summary>
        /// Ascending by OffsetInSeconds; an entry whose offset equals existing ones is inserted
        /// before them, so adding A at 1.0 then B at 1.0 yields B, A.
        /// </summary>
        private readonly LinkedList<KeyValuePair<ITimeoffsetTrigger, IVisualEffect>> mTimeoffsetTriggers = new LinkedList<KeyValuePair<ITimeoffsetTrigger, IVisualEffect>>();
        private readonly IDictionary<IVisualEffect, ICollection<KeyValuePair<IVisualEffect, IVisualEffectFinishedTrigger>>> mFinishedTriggers
            = new Dictionary<IVisualEffect, ICollection<KeyValuePair<IVisualEffect, IVisualEffectFinishedTrigger>>>(new AotCompatibleComparer<IVisualEffect>());
        /// <summary>
        /// Non-null only during Add.
        /// </summary>
        private IVisualEffect mCurrentlyProcessedEffect;

        void ITimelineTriggerVisitor.Visit(IEventReachedTrigger trigger) {
            ICollection<KeyValuePair<IVisualEffect, IEventReachedTrigger>> list;
            // The list for an event name is created on first use, and its pairs keep registration
            // order.
            if(!mEventTriggers.TryGetValue(trigger.Event, out list)) {
                list = new List<KeyValuePair<IVisualEffect, IEventReachedTrigger>>();
                mEventTriggers.Add(trigger.Event, list);
            }
            list.Add(new KeyValuePair<IVisualEffect, IEventReachedTrigger>(mCurrentlyProcessedEffect, trigger));
        }

        void ITimelineTriggerVisitor.Visit(ITimeoffsetTrigger trigger) {
            var insertLocation = FindOffsetTriggerInsertLocation(trigger);
            if(insertLocation != null) {
                mTimeoffsetTriggers.AddBefore(insertLocation, CreateOffsetTriggerEntry(trigger));
            } else {
                mTimeoffsetTriggers.AddLast(CreateOffsetTriggerEntry(trigger));
            }
        }

        /// <summary>
        /// Only Add sets mCurrentlyProcessedEffect, so this has to be reached through Add for the
        /// entry to name its effect.
        /// </summary>
        public void Visit(IVisualEffectFinishedTrigger trigger) {
            ICollection<KeyValuePair<IVisualEffect, IVisualEffectFinishedTrigger>> list;
            // The key is whatever EffectToFinish resolves to, and it must be the same instance
            // later passed to GetEffectForFinished.
            if(!mFinishedTriggers.TryGetValue(trigger.EffectToFinish, out list)) {
                list = new List<KeyValuePair<IVisualEffect, IVisualEffectFinishedTrigger>>();
                mFinishedTriggers.Add(trigger.EffectToFinish, list);
            }
            list.Add(new KeyValuePair<IVisualEffect, IVisualEffectFinishedTrigger>(mCurrentlyProcessedEffect, trigger));
        }

        /// <summary>
        /// Returns the first node whose offset is at least the new one, or null to append: for 0.5,
        /// 2.0 a new 1.0 returns the 2.0 node.
        /// </summary>
        private LinkedListNode<KeyValuePair<ITimeoffsetTrigger, IVisualEffect>> FindOffsetTriggerInsertLocation(ITimeoffsetTrigger trigger) {
            var currentEntry = mTimeoffsetTriggers.First;
            while(currentEntry != null) {
                if(currentEntry.Value.Key.OffsetInSeconds >= trigger.OffsetInSeconds) {
                    break;
                }
                currentEntry = currentEntry.Next;
            }
            return currentEntry;
        }

        public IEnumerable<KeyValuePair<IVisualEffect, IEventReachedTrigger>> GetEffectsForEvent(string tag) {
            ICollection<KeyValuePair<IVisualEffect, IEventReachedTrigger>> list;
            if(mEventTriggers.TryGetValue(tag, out list)) {
                return list;
            }
            // Unknown tags give an empty array so callers can loop without a null check.
            return new KeyValuePair<IVisualEffect, IEventReachedTrigger>[0];
        }

        public IEnumerable<KeyValuePair<IVisualEffect, IVisualEffectFinishedTrigger>> GetEffectForFinished(IVisualEffect effect) {
            ICollection<KeyValuePair<IVisualEffect, IVisualEffectFinishedTrigger>> list;
            if(mFinishedTriggers.TryGetValue(effect, out list)) {
                return list;
            }
            return new KeyValuePair<IVisualEffect, IVisualEffectFinishedTrigger>[0];
        }

        private KeyValuePair<ITimeoffsetTrigger, IVisualEffect> CreateOffsetTriggerEntry(ITimeoffsetTrigger trigger) {
            return new KeyValuePair<ITimeoffsetTrigger, IVisualEffect>(trigger, mCurrentlyProcessedEffect);
        }

        public IEnumerator<KeyValuePair<ITimeoffsetTrigger, IVisualEffect>> TimedEffectEnumerator {
            get {
                // Each read returns a fresh enumerator positioned before the first entry, so the
                // caller must call MoveNext first.
                return mTimeoffsetTriggers.GetEnumerator();
            }
        }

        public IEnumerable<string> AvailableEvents {
            get {
                // Only names with at least one registered trigger appear.
                return mEventTriggers.Keys;
            }
        }

        public void Add(ATimelineTrigger trigger, IVisualEffect effect) {
            // Cleared after Accept so no later Visit reuses this effect.
            mCurrentlyProcessedEffect = effect;
            trigger.Accept(this);
            mCurrentlyProcessedEffect = null;
        }
    }
}
