/*
 * Provides an IEffectFeedbackBuilder that records nothing, for callers that need a builder but no
 * feedback. Every setter and adder ignores its input and returns the same instance, so fluent
 * chains still work. Build returns empty feedback from
 * EffectFeedback.CreateEmptyEffectFeedback(0). The private constructor limits creation to the
 * Instance property.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;

namespace RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback
{
    public class NullEffectFeedbackBuilder : IEffectFeedbackBuilder
    {
        static IEffectFeedbackBuilder sInstance;
        /// <summary>
        /// Created on first access and returned on every later access.
        /// </summary>
        public static IEffectFeedbackBuilder Instance { get { return sInstance ?? (sInstance = new NullEffectFeedbackBuilder()); } }

        NullEffectFeedbackBuilder()
        {
        }

        public IEffectFeedbackBuilder AddLogicEffectFeedback(int agentId, IEnumerable<AnEffectFeedback> anEffectFeedbacks)
        {
            return this;
        }

        public IEffectFeedbackBuilder AddLogicEffectFeedback(int agentId, AnEffectFeedback effectFeedbacks)
        {
            return this;
        }

        public IEffectFeedbackBuilder WithGameworldFeedback(AnEffectFeedback effectFeedback)
        {
            return this;
        }

        public IEffectFeedback Build()
        {
            // Unlike the real builder, Build here ignores any ids or entity system passed earlier,
            // since none were stored.
            return EffectFeedback.CreateEmptyEffectFeedback(0);
        }

        public IEffectFeedbackBuilder AppendTimeslice(Timeslice timeslice)
        {
            return this;
        }

        public IEffectFeedbackBuilder MergeTimeslice(Timeslice timeslice)
        {
            return this;
        }


        /// <summary>
        /// Nothing is collected, so there is no next free slot to move to.
        /// </summary>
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

        public IEffectFeedbackBuilder SetTimeSlot(int timeSlot)
        {
            return this;
        }
    }
}
