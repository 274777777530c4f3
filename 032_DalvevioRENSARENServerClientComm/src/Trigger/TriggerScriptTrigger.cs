/*
 * The trigger is checked during five turn phases: start turn, continue turn, end turn, end round
 * and after a skill. It runs only while the simulation is running. The mWasFired flag links the
 * two overrides: InternalConsume sets it, and CheckActivationConditions clears it whenever the
 * condition is false. Activities always run with the environment entity as both participants.
 * Their visualization result is published under a freshly generated guid.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Guid = RENSAREN.Core.Compatibility.Guid.AGuidProvider;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    /// <summary>
    /// This trigger evaluates a status value condition and runs its activity groups once each time the condition becomes true.
    /// </summary>
    /// <tags>NI</tags>
    public class TriggerScriptTrigger : ATrigger
    {
        readonly IActivitySystem mActivitySystem;
        readonly IGameworldInstance mGameworldInstance;

        readonly StatusValueTriggerCondition mCondition;
        readonly TriggerActivityGroupDefinition[] mTriggerActivityGroupDefinition;

        /// <summary>
        /// True from the moment the activities run until the condition is next seen as false. It
        /// blocks further activations while the condition stays true.
        /// </summary>
        private bool mWasFired;

        public TriggerScriptTrigger(IGameworldInstance gameworldInstance, ITriggerScriptItemDefinition triggerScriptItemDefinition)
            : base(new[] { TurnPhase.SimulationStartTurn, TurnPhase.SimulationContinueTurn, TurnPhase.SimulationEndTurn,
                TurnPhase.SimulationEndRound, TurnPhase.AfterSkill }, 
                triggerScriptItemDefinition)
        {
            mCondition = triggerScriptItemDefinition.Condition;
            mGameworldInstance = gameworldInstance;
            mTriggerActivityGroupDefinition = triggerScriptItemDefinition.Items;
            mActivitySystem = gameworldInstance.ActivitySystem;
        }

        /// <summary>
        /// Runs the activity groups with the environment entity as both of the first two entity
        /// arguments, wraps the returned item in a VisualizationSkillEventArgs with a new guid,
        /// publishes it, and then marks the trigger as fired.
        /// </summary>
        protected override void InternalConsume(TriggerParameters triggerParameters)
        {
            var visualizationItem = mActivitySystem.RunTriggerActivityGroups(mTriggerActivityGroupDefinition,
                                                                             mGameworldInstance.EnvironmentEntity,
                                                                             mGameworldInstance.EnvironmentEntity,
                                                                             0);
            var visItemSnapshot = new VisualizationSkillEventArgs(Guid.Current.NewGuid(), visualizationItem);
            mGameworldInstance.VisualizationPublisher.Publish(visItemSnapshot);
            mWasFired = true;
        }

        /// <summary>
        /// Example trace. If the condition is false, the flag is reset and the method returns
        /// false. If the condition then becomes true, the method returns true and consumption sets
        /// the flag. While the condition stays true, it returns false. Only after the condition
        /// turns false and true again does it return true once more. When the simulation is not
        /// running, it returns false without touching the flag.
        /// </summary>
        public override bool CheckActivationConditions(RuntimeTriggerContext context)
        {
            if (!mGameworldInstance.Simulation.IsRunning)
            {
                return false;
            }
            bool curentConditionEvaluation = mGameworldInstance.MetaSystemsContext.StatusValueSystem.Evaluate(mCondition);

            if (!curentConditionEvaluation)
            {
                mWasFired = false;
            }
            if (curentConditionEvaluation && mWasFired)
            {
                return false;
            }
            return curentConditionEvaluation;
        }
    }
}
