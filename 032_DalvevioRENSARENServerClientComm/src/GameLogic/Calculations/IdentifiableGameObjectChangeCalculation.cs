/*
 * Turns a trigger into a state change for a visual game object identified by a GUID. The
 * calculation reads the GUID from the trigger context at ApplyTo time, pairs it with the
 * configured Change kind and queues an immutable IdentifiableGameObjectChangeResult. That result
 * leaves logic state alone. When visualized, it wraps both values in an
 * IdentifiableGameObjectChange update for the factory.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class IdentifiableGameObjectChangeCalculation : ASourceCalculation {

        [fsIgnore]
        public override System.Collections.Generic.IEnumerable<string> RequiredContextEntries {
            get {
                yield return TriggerActivity.ContextEntries.GUID;
            }
        }

        /// <summary>
        /// Set per calculation instance and copied into each result it creates; when left unset it
        /// holds the enum's default value.
        /// </summary>
        public IdentifiableGameObjectChange.ChangeType Change { get; set; }

        [UsedImplicitly]
        public IdentifiableGameObjectChangeCalculation() {}

        public override void ApplyTo(ActivityParameters activityContext) {
            // The GUID is read at this point, so each result keeps the value the context held when
            // this activity ran.
            activityContext.ResultBuilder.AddSourceResult(
                new IdentifiableGameObjectChangeResult(activityContext.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries.GUID),
                                                       Change));
        }

    }

    public class IdentifiableGameObjectChangeResult : ICalculationResult {
        private readonly IdentifiableGameObjectChange.ChangeType mChange;
        private readonly string mGuid;

        public IdentifiableGameObjectChangeResult(string guid, IdentifiableGameObjectChange.ChangeType change) {
            mGuid = guid;
            mChange = change;
        }

        public LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            // The entity system is left as it is; the effect is purely visual.
            return LogicStateResult.Continue;
        }

        public GameLogic.Visualization.IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory) {
            return visualizationItemFactory.CreateVisualGameObjectUpdate(new IdentifiableGameObjectChange(mGuid, mChange));
        }

    }
}
