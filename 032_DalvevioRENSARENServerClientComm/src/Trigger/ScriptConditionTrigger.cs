/*
 * Runs a scripted group of activities after a skill whenever its script condition holds. The
 * activation check evaluates the condition against a new ScriptConditionContext over the
 * gameworld, but only while the simulation runs. Consuming runs the definition's activity groups
 * with the environment entity as both source and target. It then publishes the resulting
 * visualization item as a skill event under a fresh GUID.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger.ScriptConditions;
using RENSAREN.Core.Compatibility.Guid;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class ScriptConditionTrigger : ATrigger
    {
        private readonly IGameworldInstance mGameworldInstance;
        private readonly ICondition<ScriptConditionContext> mCondition;
        private readonly TriggerActivityGroupDefinition[] mTriggerActivityGroupDefinition;
        private readonly IActivitySystem mActivitySystem;

        public ScriptConditionTrigger(IGameworldInstance gameworldInstance, ITriggerScriptItemDefinition triggerScriptItemDefinition, ICondition<ScriptConditionContext> condition) 
            : base(new[] {TurnPhase.AfterSkill}, triggerScriptItemDefinition)
        {
            mGameworldInstance = gameworldInstance;
            mCondition = condition;
            // The activity groups and the activity system are taken once at construction and
            // reused on every consume.
            mTriggerActivityGroupDefinition = triggerScriptItemDefinition.Items;
            mActivitySystem = gameworldInstance.ActivitySystem;
        }

        protected override void InternalConsume(TriggerParameters triggerParameters)
        {
            IVisualizationItem visualizationItem = 
                mActivitySystem.RunTriggerActivityGroups(mTriggerActivityGroupDefinition, 
                    mGameworldInstance.EnvironmentEntity, mGameworldInstance.EnvironmentEntity, 0);
            // Each publication gets its own GUID, so repeated firings produce distinct events.
            mGameworldInstance.VisualizationPublisher.Publish(new VisualizationSkillEventArgs(AGuidProvider.Current.NewGuid(), visualizationItem));
        }

        public override bool CheckActivationConditions(RuntimeTriggerContext context)
        {
            if (mGameworldInstance.Simulation.IsRunning == false)
            {
                return false;
            }

            // A fresh context is built for every check rather than reused.
            return mCondition.IsFulfilledBy(new ScriptConditionContext(mGameworldInstance));
        }
    }
}
