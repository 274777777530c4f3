/*
 * Processes forced movement one feedback at a time. NextStep returns the processor for the
 * following step, so calls chain, and Finish closes the chain with a type and a time frame.
 */
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using System;

namespace RENSAREN.Client.Interfaces.Visualization.Storyboards.ForcedMovement
{
    public interface IForcedMovementStepVisualizationProcessor
    {
        IForcedMovementStepVisualizationProcessor NextStep(AnEffectFeedback feedback, int timeFrame);
        void Finish(Type finishType, int timeFrame);
    }
}
