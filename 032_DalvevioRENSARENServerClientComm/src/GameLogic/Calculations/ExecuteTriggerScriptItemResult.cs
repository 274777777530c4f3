/*
 * Runs a trigger script item, looked up by id among all TriggerScriptDefinition components on the
 * gameworld's environment entity. The visualization produced by the run is kept for the later
 * visualization step. An id that cannot be resolved only logs a warning and leaves the
 * visualization null.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class ExecuteTriggerScriptItemResult : ICalculationResult {
        private readonly string mTriggerScriptItemId;
        private IVisualizationItem mVisualization;

        public ExecuteTriggerScriptItemResult(string triggerScriptItemId) {
            mTriggerScriptItemId = triggerScriptItemId;
        }

        public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            Entity environment = gameworldInstance.EnvironmentEntity;

            // Flattens the items of every definition on the environment and takes the first one
            // whose id matches, so among duplicate ids the earliest in that order wins.
            TriggerScriptItemDefinition triggerScriptItemById = entitySystem.GetComponents<TriggerScriptDefinition>(environment).SelectMany(definition => definition.Items).FirstOrDefaultAotCompatible(t => t.Id == mTriggerScriptItemId);
            if (triggerScriptItemById == null) {
                Logger.Debug.Warning("ExecuteTriggerScriptItemResult: Not able to resolve {0}", mTriggerScriptItemId);
                return LogicStateResult.Continue;
            }

            // The environment entity is both source and target of the activity groups. The
            // returned visualization is stored so that CreateVisualizationItem can hand it out
            // later.
            mVisualization = gameworldInstance.ActivitySystem.RunTriggerActivityGroups(triggerScriptItemById.Items, environment, environment, 0);

            return LogicStateResult.Continue;
        }

        public IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
            return mVisualization;
        }
    }
}
