/*
 * Runs a detection update over all entities during the state-change step and turns the stored
 * perception result into a visualization item.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class DetectionSystemUpdateCalculationResult : ACalculationResult {
        /// <summary>
        /// Written only by ApplySingleStateChange and read by CreateVisualizationItem, so the state
        /// change must run first; otherwise the factory receives null.
        /// </summary>
        private PerceptionResult mPerceptionResult;

        public DetectionSystemUpdateCalculationResult(Entity target) : base(target) {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance) {
            mPerceptionResult = gameworldInstance.DetectionSystem.UpdateAllEntities();
            return ControlFlowResult.Continue;
        }

        public override GameLogic.Visualization.IVisualizationItem CreateVisualizationItem(
            IVisualizationItemFactory visualizationItemFactory) {
            return new VisualizationQueue("")
                .Then(visualizationItemFactory.CreateDetectionSystemUpdateItem(mPerceptionResult));
        }
    }
}
