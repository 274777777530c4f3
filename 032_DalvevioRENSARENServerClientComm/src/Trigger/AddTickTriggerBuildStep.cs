/*
 * Turns each tick trigger definition in the level data into a periodic activity trigger registered
 * on the trigger system passed to Execute. Each trigger runs the TickStatusValue activity at the
 * end of each simulation round and is attached to the gameworld's environment entity. The level
 * data and gameworld are captured at construction, and nothing is registered until Execute runs.
 * The per-trigger settings reach the activity through a string-keyed number context.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class AddTickTriggerBuildStep : ITriggerSystemBuildStep
    {
        private readonly ILevelData mLevelData;
        private readonly IGameworldInstance mGameworldInstance;

        public AddTickTriggerBuildStep(ILevelData levelData, IGameworldInstance gameworldInstance)
        {
            mLevelData = levelData;
            mGameworldInstance = gameworldInstance;
        }

        public void Execute(ITriggerSystem triggerSystem)
        {
            foreach (var tickTriggerDefinition in mLevelData.TickTriggerDefinitions)
            {
                // The number context carries the definition's ActivityId under the key
                // StatusValueId and its Delta under the key Delta. Because the dictionary maps
                // strings to float, the id is held as a float value here.
                var numberContext = new Dictionary<string, float>(new AotCompatibleComparer<string>())
                                    {
                                        {
                                            "StatusValueId",
                                            tickTriggerDefinition.ActivityId
                                        },
                                        {
                                            "Delta",
                                            tickTriggerDefinition.Delta
                                        }
                                    };

                // The string context is an empty dictionary rather than null, so the activity
                // context always has both maps.
                var activityTriggerContext = new TriggerActivityContext(numberContext, new Dictionary<string, string>(new AotCompatibleComparer<string>()));

                // Id, suspended-on-start and one-shot behaviour are copied from the definition
                // unchanged. The phase array holds only SimulationEndRound, so the trigger is
                // considered once per round end and at no other phase.
                triggerSystem.AddPeriodicActivityTrigger(new ActivityTriggerDefinition
                                                         {
                                                             Id = tickTriggerDefinition.Id,
                                                             SuspendedOnStart = tickTriggerDefinition.SuspendedOnStart,
                                                             Activity = GameLogicIDs.TriggerActivities.TickStatusValue,
                                                             ActivityContext = activityTriggerContext,
                                                             Phases = new[] { TurnPhase.SimulationEndRound },
                                                             OneShotTrigger = tickTriggerDefinition.OneShotTrigger
                                                         },
                                                         mGameworldInstance.EnvironmentEntity, null);
            }
        }
    }
}
