/*
 * Queues the removal of a visual game object named by a GUID from the trigger context. The
 * calculation is its own result: ApplyTo stores the GUID and source on the instance and adds the
 * instance itself to the result builder. CreateVisualizationItem can only name the right object
 * after ApplyTo has run on that instance. The logic-state step changes nothing and continues.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class DestroyGameObjectWithGUIDSourceCalculation : ASourceCalculation, ICalculationResult {
        /// <summary>
        /// Set only in ApplyTo, so it is null until then.
        /// </summary>
        private string mGuid;
        private Entity mSource;

        [fsIgnore]
        public override System.Collections.Generic.IEnumerable<string> RequiredContextEntries {
            get {
                yield return TriggerActivity.ContextEntries.GUID;
            }
        }

        [UsedImplicitly]
        public DestroyGameObjectWithGUIDSourceCalculation() {}

        public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            return LogicStateResult.Continue;
        }

        public GameLogic.Visualization.IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
            return visualizationItemFactory.DestroyVisualGameObjectVisualizationItem(mGuid);
        }

        public override void ApplyTo(ActivityParameters activityContext) {
            mSource = activityContext.Source;
            mGuid = activityContext.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries.GUID);

            // The instance itself is queued rather than a copy, so a later ApplyTo on the same
            // object overwrites the GUID that this queued result reports.
            activityContext.ResultBuilder.AddSourceResult(this);
        }

    }
}
