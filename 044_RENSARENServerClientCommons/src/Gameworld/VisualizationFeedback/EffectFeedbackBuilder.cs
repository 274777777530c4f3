/*
 * Gathers effect feedback into time slices keyed by integer time keys, then wraps them with the
 * source and target agent ids and an entity system into an EffectFeedback. The current slot
 * decides which slice receives per-agent logic feedback and gameworld feedback. That slot is the
 * value given to SetTimeSlot plus an offset. SetNextFreeTimeslotAsOffset moves the offset past the
 * highest key already used, so a new batch written from slot 0 upward lands after what was
 * collected earlier. AppendTimeslice instead stores a whole slice under the next free key without
 * touching the current slot.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
    public class EffectFeedbackBuilder : IEffectFeedbackBuilder
    {
        readonly TimeKeysToTimeSlices mTimeKeysToTimeslices;
        /// <summary>
        /// The absolute key that adds go to. It is already offset, so it is not the number the
        /// caller passed to SetTimeSlot.
        /// </summary>
        int mTimeSlot;
        int mOffset;

        int mAgentSourceId;
        /// <summary>
        /// Stays null unless WithAgentTargetId is called, for example for activations aimed at a
        /// position rather than an agent.
        /// </summary>
        int? mTargetId;
        IEntitySystem mEntitySystem;

        public EffectFeedbackBuilder()
        {
            mTimeKeysToTimeslices = new TimeKeysToTimeSlices();
        }

        public IEffectFeedbackBuilder WithGameworldFeedback(AnEffectFeedback effectFeedback)
        {
            mTimeKeysToTimeslices[mTimeSlot].AddGameworldFeedback(effectFeedback);
            return this;
        }

        public IEffectFeedback Build()
        {
            return new EffectFeedback(mTimeKeysToTimeslices, mAgentSourceId, mTargetId, mEntitySystem);
        }

        public IEffectFeedbackBuilder AppendTimeslice(Timeslice timeslice)
        {
            // The next key is one past the largest existing key, or 0 when empty. With keys {0, 1,
            // 4} the slice is stored at 5.
            mTimeKeysToTimeslices[mTimeKeysToTimeslices.Keys.Count > 0 ? mTimeKeysToTimeslices.Keys.MaxAotCompatible() + 1 : 0] = timeslice;
            return this;
        }

        public IEffectFeedbackBuilder MergeTimeslice(Timeslice timeslice)
        {
            // Merging writes into the current slot: each agent's TimeStep is added under that
            // agent's id.
            foreach (KeyValuePair<int, TimeStep> pair in timeslice)
            {
                (this as IEffectFeedbackBuilder).AddLogicEffectFeedback(pair.Key, pair.Value);
            }
            // The slice's gameworld feedback goes into the same current slot after the per-agent
            // entries.
            timeslice.Gameworld.Apply(f => (this as IEffectFeedbackBuilder).WithGameworldFeedback(f));
            return this;
        }

        public void SetNextFreeTimeslotAsOffset()
        {
            // With nothing collected, the offset and current slot are left as they are.
            if (mTimeKeysToTimeslices.IsEmpty())
                return;
            // With keys {0, 1, 2} the offset becomes 3, and the SetTimeSlot(0) below makes the
            // current key 3.
            mOffset = mTimeKeysToTimeslices.Keys.ToList().MaxAotCompatible() + 1;
            (this as IEffectFeedbackBuilder).SetTimeSlot(0);
        }

        public IEffectFeedbackBuilder SetTimeSlot(int timeSlot)
        {
            // The offset is applied when this is called. For example, slot 2 with offset 3 gives
            // key 5.
            mTimeSlot = timeSlot + mOffset;
            return this;
        }

        public IEffectFeedbackBuilder AddLogicEffectFeedback(int agentId, AnEffectFeedback effectFeedbacks)
        {
            mTimeKeysToTimeslices[mTimeSlot][agentId].AddEffectFeedback(effectFeedbacks);
            return this;
        }

        public IEffectFeedbackBuilder AddLogicEffectFeedback(int agentId, IEnumerable<AnEffectFeedback> anEffectFeedbacks)
        {
            mTimeKeysToTimeslices[mTimeSlot][agentId].AddEffectFeedbacks(anEffectFeedbacks);
            return this;
        }

        public IEffectFeedbackBuilder WithAgentSourceId(int id)
        {
            mAgentSourceId = id;
            return this;
        }

        public IEffectFeedbackBuilder WithAgentTargetId(int id)
        {
            mTargetId = id;
            return this;
        }
        
        public IEffectFeedbackBuilder WithEntitySystemSnapshot(IEntitySystem entitySystem)
        {
            mEntitySystem = entitySystem;
            return this;
        }
    }
}
