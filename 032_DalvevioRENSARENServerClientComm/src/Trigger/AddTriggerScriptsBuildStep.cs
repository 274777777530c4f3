/*
 * Turns every item of the level's trigger script definitions into a trigger, picking the trigger
 * type from how the item is triggered. Status-value items become TriggerScriptTrigger instances.
 * Script-condition items get a condition built by the factory and become ScriptConditionTrigger
 * instances. Activity items add nothing here. Unknown kinds are logged as errors and skipped, so
 * the build goes on with the next item.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger.ScriptConditions;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class AddTriggerScriptsBuildStep : ITriggerSystemBuildStep
    {
        private readonly ILevelData mLevelData;
        private readonly ITriggerScriptItemConditionFactory mScriptConditionFactory;
        private readonly IGameworldInstance mGameworldInstance;

        public AddTriggerScriptsBuildStep(
            ILevelData levelData, ITriggerScriptItemConditionFactory scriptConditionFactory, IGameworldInstance gameworldInstance)
        {
            mLevelData = levelData;
            mScriptConditionFactory = scriptConditionFactory;
            mGameworldInstance = gameworldInstance;
        }

        public void Execute(ITriggerSystem triggerSystem)
        {
            if (mLevelData.TriggerScriptDefinitions == null)
            {
                return;
            }

            // SelectMany flattens the items of all definitions into one sequence, so items are
            // handled in definition order and then in item order.
            foreach (var triggerScriptItem in mLevelData.TriggerScriptDefinitions.SelectMany(d => d.Items))
            {
                switch (triggerScriptItem.TriggeredBy)
                {
                    case TriggerScriptItemTriggerCondition.StatusValue:
                        triggerSystem.AddTrigger(new TriggerScriptTrigger(mGameworldInstance, triggerScriptItem));
                        break;

                    case TriggerScriptItemTriggerCondition.ScriptCondition:
                        {
                            // The factory is called once per item, even when two items name the
                            // same script condition.
                            var triggerCondition = mScriptConditionFactory.CreateCondition(triggerScriptItem.ScriptCondition);
                            triggerSystem.AddTrigger(new ScriptConditionTrigger(mGameworldInstance, triggerScriptItem, triggerCondition));
                            break;
                        }
                    case TriggerScriptItemTriggerCondition.Activity:
                        //All Trigger are registered by the respective activity trigger themself
                        break;

                    default:
                        // The error names the item id and the unknown trigger kind; that item gets
                        // no trigger.
                        Logger.Default.Error(
                            string.Format("{0}.{1}(goalomatId: {2}): Unkown trigger type {3}",
                            nameof(AddTriggerScriptsBuildStep), nameof(Execute), triggerScriptItem.Id, triggerScriptItem.TriggeredBy));
                        break;
                }
            }
        }
    }
}
