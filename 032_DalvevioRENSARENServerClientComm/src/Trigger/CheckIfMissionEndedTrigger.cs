/*
 * Ends the mission when the victory evaluator reports it. During continue-turn, end-turn,
 * start-turn and disconnect phases, the activation check asks the evaluator for a result while the
 * simulation runs, and consuming hands that cached result to the outcome tracking system. The
 * check and the consume step share mVictoryEvaluatorResult, so consuming relies on a check having
 * run first in the same evaluation. The definition passed to the base marks the trigger as
 * one-shot with an empty id.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class CheckIfMissionEndedTrigger : ATrigger
    {
        private readonly IMissionOutcomeTrackingSystem mMissionOutcomeTrackingSystem;
        private readonly ISimulation mSimulation;
        private readonly IVictoryEvaluator mVictoryEvaluator;
        private readonly IVisualizationItemFactory mVisualizationItemFactory;
        private readonly IVisualizationPublisher mVisualizationPublisher;

        /// <summary>
        /// Written only by CheckActivationConditions and read by InternalConsume; it stays at its
        /// default until the first check made while the simulation runs.
        /// </summary>
        private VictoryEvaluationResult mVictoryEvaluatorResult;

        public CheckIfMissionEndedTrigger(ISimulation simulation, IVictoryEvaluator victoryEvaluator,
            IMissionOutcomeTrackingSystem missionOutcomeTrackingSystem,
            IVisualizationItemFactory visualizationItemFactory,
            IVisualizationPublisher visualizationPublisher)
            : base(
                new[]
                {
                    TurnPhase.SimulationContinueTurn, TurnPhase.SimulationEndTurn, TurnPhase.OnDisconnect,
                    TurnPhase.SimulationStartTurn
                }, new MinimalTriggerDefinition
                {
                    Id = string.Empty,
                    OneShotTrigger = true
                })
        {
            mSimulation = simulation;
            mVictoryEvaluator = victoryEvaluator;
            mMissionOutcomeTrackingSystem = missionOutcomeTrackingSystem;
            mVisualizationItemFactory = visualizationItemFactory;
            mVisualizationPublisher = visualizationPublisher;
        }

        protected override void InternalConsume(TriggerParameters triggerParameters)
        {
            mMissionOutcomeTrackingSystem.Track(mVictoryEvaluatorResult);
        }

        public override bool CheckActivationConditions(RuntimeTriggerContext context)
        {
            // A stopped simulation skips evaluation entirely and leaves the previous result in
            // place.
            if (mSimulation.IsRunning == false)
            {
                return false;
            }

            mVictoryEvaluatorResult = mVictoryEvaluator.Evaluate();

            return mVictoryEvaluatorResult.MissionEnd;
        }
    }
}
