/*
 * Registers one trigger per spawn manager definition of the level so that the trigger system
 * spawns agents. Definitions without delay become activity trigger definitions that run the
 * spawn-agent activity, added as one-shot or periodic activity triggers on the environment entity.
 * Definitions with a delay become DelayedSpawnTrigger instances. Both paths build a fresh spawn
 * context from the definition, the shared random number generator and the environment's trigger
 * position component. Both take their condition from the optional status-value threshold.
 */
using Dalvevio.GameLogic.Conditions;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class AddSpawnmanagerBuildStep : ITriggerSystemBuildStep
    {
        private readonly IGameworldInstance mGameworldInstance;
        private readonly ILevelData mLevelData;
        private readonly IRandomNumberGenerator mRandomNumberGenerator;

        public AddSpawnmanagerBuildStep(
            IGameworldInstance gameworldInstance, ILevelData levelData, IRandomNumberGenerator randomNumberGenerator)
        {
            mGameworldInstance = gameworldInstance;
            mLevelData = levelData;
            mRandomNumberGenerator = randomNumberGenerator;
        }

        public void Execute(ITriggerSystem triggerSystem)
        {
            // A level without spawn manager definitions adds no trigger; a null list ends the step
            // at once.
            if (mLevelData.SpawnManagerDefinitions == null)
            {
                return;
            }

            foreach (var spawnmanagerDefinition in mLevelData.SpawnManagerDefinitions)
            {
                // Any nonzero delay, not only a positive one, takes the delayed path below.
                if (spawnmanagerDefinition.Delay == 0)
                {
                    // OneShotTrigger chooses between one-shot and periodic registration; the built
                    // definition also carries the flag.
                    if (spawnmanagerDefinition.OneShotTrigger)
                    {
                        triggerSystem.AddOneShotActivityTrigger(CreateSpawnTrigger(spawnmanagerDefinition, mGameworldInstance),
                            mGameworldInstance.EnvironmentEntity);
                    }
                    else
                    {
                        triggerSystem.AddPeriodicActivityTrigger(
                            CreateSpawnTrigger(spawnmanagerDefinition, mGameworldInstance), mGameworldInstance.EnvironmentEntity, null);
                    }
                }
                else
                {
                    triggerSystem.AddTrigger(CreateDelayedSpawnTrigger(spawnmanagerDefinition, mGameworldInstance));
                }
            }
        }

        private ActivityTriggerDefinition CreateSpawnTrigger(
            ISpawnmanagerDefinition spawnmanagerDefinition, IGameworldInstance gameworldInstance)
        {
            var triggerPositionComponent = gameworldInstance.EnvironmentEntity.GetComponent<ITriggerPositionComponent>();
            var activityTriggerContext = new SpawnManagerTriggerActivityContext(
                spawnmanagerDefinition, mRandomNumberGenerator, triggerPositionComponent);
            var gameworldStatusValueTriggerCondition = GetTriggerCondition(spawnmanagerDefinition);

            TeamInfoComponent teamInfoComponent;
            // Only when the environment has team info and the spawn team is not AI-controlled is
            // the condition wrapped in an AndCondition holding it as its single member; without
            // team info the condition is used as is.
            if (gameworldInstance.EnvironmentEntity.TryGetComponent(out teamInfoComponent) &&
                !teamInfoComponent[spawnmanagerDefinition.Team].IsAIControlled)
            {
                var andCondition = new AndCondition<RuntimeTriggerContext>();
                andCondition.Add(gameworldStatusValueTriggerCondition);
                gameworldStatusValueTriggerCondition = andCondition;
            }

            // The trigger fires the spawn-agent activity in the definition's single turn phase,
            // and OwnTeamId ties it to the spawn team, which ActivityTrigger checks in the
            // own-group start-of-turn phase.
            var spawnTrigger = new ActivityTriggerDefinition
            {
                Id = spawnmanagerDefinition.Id,
                SuspendedOnStart = spawnmanagerDefinition.SuspendedOnStart,
                SuspendOnReactivate = spawnmanagerDefinition.SuspendOnReactivate,
                Activity = GameLogicIDs.Activities.SpawnAgent,
                Condition = gameworldStatusValueTriggerCondition,
                Phases = new[] { spawnmanagerDefinition.TurnPhase },
                ActivityContext = activityTriggerContext,
                OwnTeamId = spawnmanagerDefinition.Team,
                OneShotTrigger = spawnmanagerDefinition.OneShotTrigger
            };
            return spawnTrigger;
        }

        private ITrigger CreateDelayedSpawnTrigger(ISpawnmanagerDefinition spawnmanagerDefinition, IGameworldInstance gameworldInstance)
        {
            // Unlike the immediate path, the delayed trigger receives the context and condition
            // directly instead of an activity trigger definition.
            var triggerPositionComponent = gameworldInstance.EnvironmentEntity.GetComponent<ITriggerPositionComponent>();
            var triggerContext = new SpawnManagerTriggerActivityContext(spawnmanagerDefinition, mRandomNumberGenerator,
                triggerPositionComponent);
            return new DelayedSpawnTrigger(spawnmanagerDefinition, triggerContext, GetTriggerCondition(spawnmanagerDefinition));
        }

        private static ICondition<RuntimeTriggerContext> GetTriggerCondition(ISpawnmanagerDefinition spawnmanager)
        {
            // A threshold becomes a status-value condition built from its id, value and
            // comparison; without one the shared always-true condition is returned, so the spawn
            // depends only on phase and team.
            if (spawnmanager.StatusValueThreshold != null)
            {
                var gameworldStatusValueTriggerCondition =
                    new GameworldStatusValueTriggerCondition(spawnmanager.StatusValueThreshold.Id,
                        spawnmanager.StatusValueThreshold.Value, spawnmanager.StatusValueThreshold.Comparison);

                return gameworldStatusValueTriggerCondition;
            }

            return ATriggerCondition.True;
        }
    }
}
