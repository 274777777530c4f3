/*
 * Builds an IEffectFeedback from gameworld effect feedback, per-agent logic feedback, timeslices,
 * source and target agent ids, and an entity system snapshot. Most methods return the builder for
 * chaining, and Build produces the result.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public interface IEffectFeedbackBuilder
    {
        IEffectFeedback Build();
        IEffectFeedbackBuilder WithGameworldFeedback(AnEffectFeedback effectFeedback);
        IEffectFeedbackBuilder SetTimeSlot(int timeSlot);
        IEffectFeedbackBuilder AddLogicEffectFeedback(int agentId, IEnumerable<AnEffectFeedback> effectFeedbacks);
        IEffectFeedbackBuilder AddLogicEffectFeedback(int agentId, AnEffectFeedback effectFeedbacks);
        IEffectFeedbackBuilder AppendTimeslice(Timeslice timeslice);
        IEffectFeedbackBuilder MergeTimeslice(Timeslice timeslice);
        /// <summary>
        /// This method returns void, so it cannot sit inside a fluent chain and has to be called as
        /// its own statement.
        /// </summary>
        void SetNextFreeTimeslotAsOffset();
        IEffectFeedbackBuilder WithAgentSourceId(int id);
        IEffectFeedbackBuilder WithAgentTargetId(int id);
        IEffectFeedbackBuilder WithEntitySystemSnapshot(IEntitySystem entitySystem);
    }

}
