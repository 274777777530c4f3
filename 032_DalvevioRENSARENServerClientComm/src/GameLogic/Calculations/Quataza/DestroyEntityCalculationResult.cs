/*
 * Removes an entity on the visual side only: the logic step returns Continue without changing any
 * state, and all the work lies in the visualization queue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class DestroyEntityCalculationResult : ACalculationResult {
        public DestroyEntityCalculationResult(Entity target) : base(target) {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance) {
            return ControlFlowResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(
            IVisualizationItemFactory visualizationItemFactory) {
            // Items are chained so all visual entities of the target are destroyed before the
            // target is unregistered.
            var queue = new VisualizationQueue("");
            queue
                .Then(visualizationItemFactory.CreateDestroyAllVisualEntityVisualizationItem(Target))
                .Then(visualizationItemFactory.CreateUnregisterEntityVisualizationItem(Target));
            return queue;
        }
    }
}
