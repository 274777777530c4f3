/*
 * Despawns a single world map agent. The calculation wraps its target entity in a result. When
 * that result is applied, it asks the entity service to despawn the agent while a visualization
 * collector records the items the despawn produces. The captured queue is kept on the result and
 * replayed later by CreateVisualizationItem, so the state change must be applied before the
 * visualization is built.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    /// <summary>
    /// Will despawn the target agent's from its graph node.
    /// </summary>
    public class DespawnWorldMapAgentCalculation : ASharedEntityCalculation
    {
        public DespawnWorldMapAgentCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new DespawnWorldMapAgentCalculationResult(entity);
        }
    }

    public class DespawnWorldMapAgentCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Null until ApplySingleStateChange has run. It is filled from the collector just before
        /// the collector is disposed.
        /// </summary>
        private IVisualizationQueue mVisualizationQueue;

        public DespawnWorldMapAgentCalculationResult(Entity target) :
            base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            using (var visualizationItemCollector = new VisualizationItemCollector(gameworldInstance))
            {
                var entityService = gameworldInstance.EntityService;
                entityService.DespawnWorldMapAgent(Target);
                mVisualizationQueue = visualizationItemCollector.FetchVisualizationQueue();
            }

            return base.ApplySingleStateChange(entitySystem, gameworldInstance);
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // Wraps the captured items in a fresh queue. If the state change was never applied,
            // the returned queue is empty.
            var visualizationQueue = new VisualizationQueue("");
            if (mVisualizationQueue != null)
                visualizationQueue.Enqueue(mVisualizationQueue);

            return visualizationQueue;
        }
    }
}
