/*
 * Two calculations each wrap an entity in a result, one for spreading an area of effect and one
 * for loading it. The spread result works in two phases that must run in order.
 * ApplySingleStateChange asks the area of effect system to spawn the area for the target, keeping
 * the returned tile positions and any visualization items collected meanwhile.
 * CreateVisualizationItem then reads both fields to build a queue. That queue plays the origin
 * tile, then the per-tile spread items, then the collected items.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SpreadAoECalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            return new SpreadAoECalculationResult(entity);
        }
    }

    public class LoadAoECalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            return new LoadAoECalculationResult(entity);
        }
    }

    public class SpreadAoECalculationResult : ACalculationResult
    {
        private List<IntVector2D> mAreaOfEffect;
        private IVisualizationQueue mAreaOfEffectVisualizationItems;
        private float mSpreadSpeedFactor;

        public SpreadAoECalculationResult(Entity target) : base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            // The queue is fetched inside the using block, after SpawnAreaOfEffect, so it holds
            // what was collected during the spawn. The collector is disposed right after.
            using (var visualizationItemCollector = new VisualizationItemCollector(gameworldInstance))
            {
                mAreaOfEffect = gameworldInstance.AreaOfEffectSystem.SpawnAreaOfEffect(Target);
                mAreaOfEffectVisualizationItems = visualizationItemCollector.FetchVisualizationQueue();
            }

            return ControlFlowResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            var visualizationQueue = new VisualizationQueue();

            AreaOfEffectComponent aoeComponent;
            // An entity without an AreaOfEffectComponent yields no visualization, even though the
            // spawn already ran.
            if (!Target.TryGetComponent(out aoeComponent))
            {
                return null;
            }

            visualizationQueue.Then(visualizationItemFactory.CreateAoETileVisualizationItem(Target, Target.GetAgentGridPosition()));

            var tileVisualizationsQueue = new ParallelVisualizationQueue();

            // mAreaOfEffect is assigned only in ApplySingleStateChange, so that call must come
            // first for this loop to have positions.
            foreach (var positionInSpread in mAreaOfEffect)
            {
                // A spread behaviour adds a delay item before each tile, computed from the origin
                // and that tile. Without a spread behaviour, tiles get no delay.
                if (aoeComponent.SpreadVisualSpreadBehaviour != null)
                {
                    var spreadDelay = aoeComponent.SpreadVisualSpreadBehaviour.CalculateSpreadDelay(Target.GetAgentGridPosition(),
                        positionInSpread);
                    tileVisualizationsQueue.Then(visualizationItemFactory.CreateDelayVisualizationItem(spreadDelay));
                }

                VisualizationQueue spreadTileVisualizationQueue = new VisualizationQueue();

                spreadTileVisualizationQueue.Then(visualizationItemFactory.SpreadAoETileVisualizationItem(Target, positionInSpread, Target.GetAgentGridPosition()));

                tileVisualizationsQueue.Enqueue(spreadTileVisualizationQueue);
            }

            visualizationQueue.Then(tileVisualizationsQueue);
            visualizationQueue.Then(mAreaOfEffectVisualizationItems);

            return visualizationQueue;
        }
    }
}
