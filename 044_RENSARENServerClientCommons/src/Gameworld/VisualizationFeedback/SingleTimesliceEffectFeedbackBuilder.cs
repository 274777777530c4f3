/*
 * Collects feedback into one Timeslice instead of a timeline of keyed slices. Slot, offset, agent
 * id and entity system calls are ignored, and AppendTimeslice merges into that same slice, so
 * every addition ends up together. The result is read with BuildTimeslice, while Build always
 * throws. AppendEffectFeedback flattens a whole IEffectFeedback by merging the steps of each of
 * its time keys into the one slice.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
    public class SingleTimesliceEffectFeedbackBuilder : IEffectFeedbackBuilder
    {
        readonly Timeslice mTimeslice;

        public SingleTimesliceEffectFeedbackBuilder()
        {
            mTimeslice = new Timeslice();
        }

        public IEffectFeedback Build()
        {
            // Build always throws, because this builder yields a Timeslice rather than an
            // IEffectFeedback. Callers must use BuildTimeslice instead.
            throw new InvalidOperationException("EffectFeedbackCollector may not build an EffectFeedbackBuilder");
        }

        public Timeslice BuildTimeslice()
        {
            return mTimeslice;
        }

        public IEffectFeedbackBuilder AddLogicEffectFeedback(int agentId, IEnumerable<AnEffectFeedback> anEffectFeedbacks)
        {
            mTimeslice[agentId].AddEffectFeedbacks(anEffectFeedbacks);
            return this;
        }

        public IEffectFeedbackBuilder AddLogicEffectFeedback(int agentId, AnEffectFeedback effectFeedbacks)
        {
            mTimeslice[agentId].AddEffectFeedback(effectFeedbacks);
            return this;
        }

        public IEffectFeedbackBuilder AppendTimeslice(Timeslice timeslice)
        {
            (this as IEffectFeedbackBuilder).MergeTimeslice(timeslice);
            return this;
        }

        public IEffectFeedbackBuilder MergeTimeslice(Timeslice timeslice)
        {
            // Each agent's TimeStep is added under that agent's id in the single slice.
            foreach (KeyValuePair<int, TimeStep> pair in timeslice)
            {
                (this as IEffectFeedbackBuilder).AddLogicEffectFeedback(pair.Key, pair.Value);
            }
            // Gameworld feedback from the merged slice goes into the single slice's gameworld
            // part.
            timeslice.Gameworld.Apply(f => (this as IEffectFeedbackBuilder).WithGameworldFeedback(f));
            return this;
        }


        public void SetNextFreeTimeslotAsOffset()
        {
        }

        public IEffectFeedbackBuilder WithAgentSourceId(int id)
        {
            return this;
        }

        public IEffectFeedbackBuilder WithAgentTargetId(int id)
        {
            return this;
        }

        public IEffectFeedbackBuilder WithEntitySystemSnapshot(IEntitySystem entitySystem)
        {
            return this;
        }

        public IEffectFeedbackBuilder WithGameworldFeedback(AnEffectFeedback effectFeedback)
        {
            mTimeslice.AddGameworldFeedback(effectFeedback);
            return this;
        }

        public IEffectFeedbackBuilder SetTimeSlot(int timeSlot)
        {
            return this;
        }


        public SingleTimesliceEffectFeedbackBuilder AppendEffectFeedback(IEffectFeedback effectFeedback)
        {
            // Every time key's steps are merged in the order GetAllTimeKeys returns them. Feedback
            // with keys 0 and 1 therefore ends up combined in this one slice. The method returns
            // the concrete type so BuildTimeslice can follow in a chain.
            effectFeedback.GetAllTimeKeys().Apply(key => AppendTimeslice(effectFeedback.GetTimedStepsForTimeKey(key)));
            return this;
        }
    }
}
