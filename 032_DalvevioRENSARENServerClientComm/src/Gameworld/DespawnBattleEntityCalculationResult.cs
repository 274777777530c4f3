/*
 * Despawns the target entity when applied and keeps the visualization produced along the way for
 * later display. ApplySingleStateChange gathers that visualization in two collector scopes and
 * then sets a flag. CreateVisualizationItem returns null until the flag is set.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;

    public class DespawnBattleEntityCalculationResult : ACalculationResult
    {
        private bool mCreateVisualizationItems;
        private IVisualizationQueue mVisualizationItem;

        public DespawnBattleEntityCalculationResult(Entity entity)
            : base(entity)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            using (var collector = new VisualizationItemCollector(gameworldInstance))
            {
                DespawnHelper.DespawnEntity(this.Target, gameworldInstance);
                this.mVisualizationItem = collector.FetchVisualizationQueue();
            }

            // The second scope wraps the deactivation of the target's position components, which
            // runs inside a unit publisher. Its queue is appended to the despawn queue.
            using (var collector = new VisualizationItemCollector(gameworldInstance))
            {
                using (new VisualizationUnitPublisher(gameworldInstance))
                {
                    gameworldInstance.MetaSystemsContext.EntitySystem.DeactivateComponents<IPositionComponent>(this.Target);
                }

                // The despawn step may yield no queue, so an empty-named one is created to hold
                // the second queue.
                if (this.mVisualizationItem == null)
                {
                    this.mVisualizationItem = new VisualizationQueue(string.Empty);
                }

                this.mVisualizationItem.Enqueue(collector.FetchVisualizationQueue());
            }

            this.mCreateVisualizationItems = true;

            return ControlFlowResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            if (!this.mCreateVisualizationItems)
            {
                return null;
            }

            // Combines the target with the gathered queue through the despawn helper.
            return DespawnHelper.CreateDespawnVisualizationItems(visualizationItemFactory, this.Target, this.mVisualizationItem);
        }
    }
}
