/*
 * Recreates an area of effect from a loaded save and builds how it plays back.
 * ApplySingleStateChange spawns the area for Target from save data while a
 * VisualizationItemCollector is open, and keeps both the affected tiles and the queue the
 * collector gathered. CreateVisualizationItem reads those fields, so it has to run after the state
 * change. Playback shows the origin tile, then spreads to every affected tile in parallel, then
 * plays the collected items.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class LoadAoECalculationResult : ACalculationResult
    {
        public LoadAoECalculationResult(Entity target) : base(target)
        {
        }

        /// <summary>
        /// Tiles returned by the spawn; read when the parallel spread is built.
        /// </summary>
        private List<IntVector2D> mAreaOfEffect;
        private IVisualizationQueue mAreaOfEffectVisualizationItems;
        private float mSpreadSpeedFactor;

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            using (var visualizationItems = new VisualizationItemCollector(gameworldInstance))
            {
                mAreaOfEffect = gameworldInstance.AreaOfEffectSystem.SpawnAreaOfEffectFromSaveGame(Target);
                // Fetching inside the using block captures the items produced by the spawn before
                // the collector is disposed.
                mAreaOfEffectVisualizationItems = visualizationItems.FetchVisualizationQueue();
            }

            return ControlFlowResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            var visualizationQueue = new VisualizationQueue(string.Empty);

            AreaOfEffectComponent areaOfEffect;
            // If Target has no AreaOfEffectComponent, no visualization is built and null is
            // returned.
            if (!Target.TryGetComponent(out areaOfEffect))
            {
                return null;
            }

            visualizationQueue.Then(visualizationItemFactory.CreateAoETileVisualizationItem(Target, Target.GetAgentGridPosition()));
            
            var parallelVisualizationQueue = new ParallelVisualizationQueue();
            // Each tile gets its own single-item queue, and the parallel queue starts them
            // together; an empty tile list gives an empty parallel step.
            foreach (var aoe in mAreaOfEffect)
            {
                var tileVisualizationQueue = new VisualizationQueue(string.Empty);

                tileVisualizationQueue.Then(visualizationItemFactory.SpreadAoETileVisualizationItem(Target, aoe, Target.GetAgentGridPosition()));

                parallelVisualizationQueue.Enqueue(tileVisualizationQueue);
            }

            visualizationQueue.Then(parallelVisualizationQueue);
            visualizationQueue.Then(mAreaOfEffectVisualizationItems);

            return visualizationQueue;
        }
    }
}
