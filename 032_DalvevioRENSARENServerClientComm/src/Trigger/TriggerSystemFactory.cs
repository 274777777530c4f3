/*
 * Builds trigger systems for a gameworld by running a fixed list of build steps over a new
 * TriggerSystem. The steps are created once in the constructor from level data and a random number
 * generator. Each CreateTriggerSystem call runs all of them, in insertion order, on its own fresh
 * system.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger.ScriptConditions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class TriggerSystemFactory
    {
        private readonly IGameworldInstance mGameworldInstance;

        private readonly List<ITriggerSystemBuildStep> mBuildSteps = new List<ITriggerSystemBuildStep>();

        public TriggerSystemFactory(IGameworldInstance gameworldInstance, ILevelData levelData, IRandomNumberGenerator randomNumberGenerator)
        {
            mGameworldInstance = gameworldInstance;

            // The steps run in this order: tick triggers, spawn manager, trigger scripts.
            mBuildSteps.Add(new AddTickTriggerBuildStep(levelData, gameworldInstance));
            mBuildSteps.Add(new AddSpawnmanagerBuildStep(gameworldInstance, levelData, randomNumberGenerator));
            mBuildSteps.Add(new AddTriggerScriptsBuildStep(levelData, new TriggerScriptItemConditionFactory(), gameworldInstance));
        }

        public TriggerSystem CreateTriggerSystem()
        {
            var triggerSystem = new TriggerSystem(mGameworldInstance);

            foreach (var step in mBuildSteps)
            {
                step.Execute(triggerSystem);
            }

            return triggerSystem;
        }
    }
}
